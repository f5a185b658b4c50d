/// <summary>
/// Eight named crystal group kinds, valued 0 to 7 in declaration order.
/// </summary>
public enum PCrystalGroupType {
	Both,
	Jump,
	LeftRight,
	Line4,
	Line8,
	RightLeft,
	TwoLeft,
	TwoRight,
}
