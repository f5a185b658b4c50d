/// <summary>
/// Message name string for an unlocked achievement.
/// </summary>
public class AchievementEvent
{
    public static string Unlocked = "AchievementUnlocked";
}
