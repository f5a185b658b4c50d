/// <summary>
/// Message names for the music and sound toggles and for successful FB, VK and GP logins.
/// </summary>
class AppEvent 
{
    public static string ChangeMusic = "ChangeMusic";
    public static string ChangeSound = "ChangeSound";

    public static string FBLoggedSuccess = "FBLoggedSuccess";
    public static string VKLoggedSuccess = "VKLoggedSuccess";
    public static string GPLoggedSuccess = "GPLoggedSuccess";
}
