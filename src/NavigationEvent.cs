/// <summary>
/// Navigation messages; MainController closes the open page on Back and goes home on Menu.
/// </summary>
public class NavigationEvent
{
    public const string Back = "Back";
    public const string Menu = "Menu";
}
