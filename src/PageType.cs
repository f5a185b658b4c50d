/// <summary>
/// Seven page kinds, About through Shop, valued 0 to 6.
/// </summary>
public enum PageType {
	About,
	Missions,
	Settings,
	Rating,
	Cartoons,
	Artefacts,
	Shop,
}
