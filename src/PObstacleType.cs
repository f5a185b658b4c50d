/// <summary>
/// Seventeen obstacle kinds, numbered from Point at 0 to Ovi at 16.
/// </summary>
public enum PObstacleType {
	Point,
	HM,
	V13,
	V12,
	V2,
	V23,
	HB,
	HTM,
	Hole,
	L12,
	L13,
	L23,
	Gate,
	Trispike,
	Luci,
	Vico,
	Ovi
}
