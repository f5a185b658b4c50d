/// <summary>
/// Base of the dinosaur obstacles (Trispike, Vico, Luci, Ovi); the pooled model and its
/// messages come from PObstacle.
/// </summary>
public class DinoObstacle : PObstacle
{
}
