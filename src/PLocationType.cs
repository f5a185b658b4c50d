/// <summary>
/// Four location kinds, with Jungle at zero and Bonus at three.
/// </summary>
public enum PLocationType {
	Jungle,
	Cave,
	Canyon,
	Bonus
}
