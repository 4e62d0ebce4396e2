/// <summary>
/// The level of detail pachy_cs forces; its value is handed to LODGroup.ForceLOD, where -1 means
/// automatic.
/// </summary>
public enum lodselect
{
	Auto = -1,
	LOD0,
	LOD1,
	LOD2
}
