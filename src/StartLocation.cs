/// <summary>
/// Three start locations valued 0, 1 and 2, with Location1 as the default.
/// </summary>
public enum StartLocation {
	Location1,
	Location2,
	Location3,
}
