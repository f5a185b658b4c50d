/// <summary>
/// Object tags set in code.
/// </summary>
public class Tags
{
    public const string SafePlatform = "SafePlatform";
    public const string Segment = "Segment";
}
