/// <summary>
/// Message names for gameplay notifications: amulets, crystals and artefacts collected, bumps and
/// death, sharing, tips, player state changes, training progress and pause, platforms ready,
/// obstacles and falls. Most are const, but several are static fields, and only the const ones can
/// be used as switch case labels. ObstacleAvoid carries the value "ObstacleSkip", so listeners
/// match on that string, not on the field name.
/// </summary>
class GameEvents
{
    public const string GameGotAmulet = "GameGotAmulet";
    public const string AmuletEffectExpired = "AmuletEffectExpired";
    public const string GameGotCrystal = "GameGotCrystal";
    public const string PlayerBump = "PlayerBump";
    public const string PlayerDied = "PlayerDied";
    public static string GameGotArtefact = "GameGotArtefact";

    public static string OnShareButtonClick = "OnShareButtonClick";
    public static string OnShareCancelButtonClick = "OnShareCancelButtonClick";

    public static string OnTipTrigger = "OnTipTrigger";
    public static string OnTipPassed = "OnTipPassed";

    public static string PlayerStateChanged = "PlayerStateChanged";

    public const string TrainPartStart = "TrainPartStart";
    public const string TrainPartExit = "TrainPartExit";
    public const string TrainComplete = "TrainComplete";

    public const string TrainingPause = "TrainingPause";

    public const string PlatformsReady = "PlatformsReady";

    public const string ObstacleAvoid = "ObstacleSkip";
    public const string Obstacle = "Obstacle";
    public const string ObstacleBump = "ObstacleBump";

    public const string FellIntoTheRiver = "FellIntoTheRiver";
    public const string FellIntoTheHole = "FellIntoTheHole";
}
