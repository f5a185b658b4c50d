/// <summary>
/// Two test targets, with Player as 0 and Camera as 1.
/// </summary>
public enum TestType {
	Player,
	Camera,
}
