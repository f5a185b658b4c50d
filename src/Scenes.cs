/// <summary>
/// Twelve scene identifiers, from Splash at 0 through GameUI at 11.
/// </summary>
public enum Scenes {
	Splash,
	Loading,
	CharSelect,
	Artefacts,
	Settings,
	Missions,
	Game,
	Cartoons,
	Shop,
	About,
	Rating,
	GameUI,
}
