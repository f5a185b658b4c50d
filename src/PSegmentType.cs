/// <summary>
/// Eight segment kinds valued 0 to 7, with Simple as zero.
/// </summary>
public enum PSegmentType {
	Simple,
	Hole,
	L12,
	L23,
	L13,
	LEnd,
	Gate,
	Empty,
}
