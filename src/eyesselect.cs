/// <summary>
/// Eye texture of pachy_cs; the value indexes its eyes array.
/// </summary>
public enum eyesselect
{
	EyesA,
	EyesB,
	EyesC
}
