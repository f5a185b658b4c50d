/*
 * Names player events as public static strings. Most values match their field names, but Jump and
 * Crouch hold lowercase "jump" and "crouch", the same strings as MissionTypes.jump and
 * MissionTypes.crouch, so the two sets share those values.
 */
using UnityEngine;

public class PlayerActions
{
    public static string CatchOvi = "CatchOvi";
    public static string ShowVideo = "ShowVideo";
    public static string BumpTrispike = "BumpTrispike";
    public static string Drawn = "Drawn";
    public static string Jump = "jump";
    public static string Crouch = "crouch";
    public static string GotCrystal = "GotCrystal";
    public static string GotCrystalWithMagnet = "GotCrystalWithMagnet";
    public static string PassObstacle = "PassObstacle";
    public static string CollectAmulet = "CollectAmulet";
    public static string ChangeTrack = "ChangeTrack";
    public static string GotArtefact = "GotArtefact";
    public static string SocialAuth = "SocialAuth";
    public static string BuyUpgrade = "BuyUpgrade";
    public static string ShareResult = "ShareResult";
    public static string SpentCrystals = "SpentCrystals";
}
