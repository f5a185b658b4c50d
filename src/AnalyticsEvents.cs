/// <summary>
/// Holds event names as static strings for analytics logging, one per tracked button or screen. The
/// string value, not the field name, is the label that gets reported, so editing the text changes
/// what is recorded. The fields are static but not readonly, so code can reassign them at runtime.
/// </summary>
public struct AnalyticsEvents
{
    /// <summary>
    /// These are the sign-in buttons, one per social or platform account.
    /// </summary>
    public static string PressSignInWithVKbutton = "Press Sign in with VK button";
    public static string PressSignInWithFBbutton = "Press Sign in with FB button";
    public static string PressSignInWithGPlusbutton = "Press Sign in with G+ button";
    public static string PressSignInWithGameCenterButton = "Press Sign in with Game Center button";
    public static string LoadHomeScreen = "Load Home Screen";
    public static string PushPlaybutton = "Push Play button";
    public static string PushChooseAnotherPlayerButton = "Push Choose another player button";
    public static string PushAboutButton = "Push About button";
    public static string PushSettingsButton = "Push Settings button";
    public static string PushArtefactsButton = "Push Artefacts button";
    public static string PushCartoonsButton = "Push Cartoons button";
    public static string PushMissionsButton = "Push Missions button";
    public static string PushShopButton = "Push Shop button";
    /// <summary>
    /// These are the two answers to the offer to continue a run for crystals.
    /// </summary>
    public static string PushContinueForCrystalsButton = "Push continue for Chrystals button";
    public static string PushDoNotContinueForCrystalsButton = "Push do not continue for Chrystals button";
    public static string PushShareButton = "Push Share button";
    public static string PushRatingButton = "Push Rating button";
    public static string PushTryAgainButton = "Push Try Again button";
    /// <summary>
    /// These are the share buttons, one per network.
    /// </summary>
    public static string PressShareWithVkButton = "Press Share with VK button";
    public static string PressShareWithFbButton = "Press Share with FB button";
    public static string PressShareWithGPlusButton = "Press Share with G+ button";
}
