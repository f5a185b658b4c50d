/// <summary>
/// Bit-flag enum where each name is its own power of two, so Bob | Karen is 6.
/// </summary>
[System.Flags]
public enum Names
{
	None = 0,
	Susan = 1,
	Bob = 2,
	Karen = 4,
}
