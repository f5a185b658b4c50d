/// <summary>
/// Lists three mission-related named values numbered 0, 1 and 2.
/// </summary>
public enum MissionPrefs {
	jump_count,
	crystals_collected_with_magnet,
	crouch_count,
}
