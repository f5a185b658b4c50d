/// <summary>
/// Three item kinds, with Crystal as the default value zero.
/// </summary>
public enum PItemTypes
{
	Crystal,
	Amulet,
	Artefact
}
