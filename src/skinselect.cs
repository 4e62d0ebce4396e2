/// <summary>
/// Body texture of pachy_cs; the value indexes its skin array.
/// </summary>
public enum skinselect
{
	SkinA,
	SkinB,
	SkinC
}
