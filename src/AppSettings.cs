/*
 * Holds global settings as static fields, plus share links kept in PlayerPrefs with built-in
 * defaults. CanSync decides from the platform and the stored account IDs whether syncing is
 * possible.
 */
using UnityEngine;

public class AppSettings
{

    /// <summary>
    /// This is the step added to the score multiplier on each increment.
    /// </summary>
    public static float MultiplierIncrementStep = 0.25f;
    /// <summary>
    /// CurrentUser's amulet level setters ignore any value above this cap.
    /// </summary>
    public static int MaxAmuletLevel = 5;

    public static string ServerUrl = "http://game-dev.example/api";
    public static string ServerSalt = "YOUR_SERVER_SALT";

    public static bool IsAuthorized = false;

    public static SystemLanguage Language = SystemLanguage.English;

    public static string TestFlightToken = "YOUR_TESTFLIGHT_TOKEN";

    public static int[] CutSceneDistances = new int[]{ 1500, 3000, 4500 };

    /// <summary>
    /// If nothing has been stored yet, the default link is returned. The setter saves at once.
    /// </summary>
    public static string ShareUrl {
	get {
	    return PlayerPrefs.GetString ("share_url", "http://game.example");
	}
	set {
	    PlayerPrefs.SetString ("share_url", value);
	    PlayerPrefs.Save ();
	}
    }

    public static string ShareImageUrl1 {
	get {
	    return PlayerPrefs.GetString ("share_image_url_1", "http://game-dev.example/data/upload/result_share.png");
	}
	set {
	    PlayerPrefs.SetString ("share_image_url_1", value);
	    PlayerPrefs.Save ();
	}
    }

    /// <summary>
    /// In the editor this is always true. On Android and iOS it needs a non-empty Play Games or
    /// Game Center ID, and every other platform gets false.
    /// </summary>
    public static bool CanSync {
	get {
	    if (Application.isEditor)
		return true;

	    switch (Application.platform) {

	    case RuntimePlatform.Android:

		return (CurrentUser.PlayGamesID != string.Empty);

	    case RuntimePlatform.IPhonePlayer:
		return (CurrentUser.GameCenterID != string.Empty);

	    default:
		return false;

	    }
	}
    }
}
