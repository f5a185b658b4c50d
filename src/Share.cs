/*
 * Keeps share settings in PlayerPrefs and falls back to built-in defaults when no value has been
 * saved.
 */
using UnityEngine;

/// <summary>
/// Sharing class.
/// </summary>
public class Share {

	/// <summary>
	/// The template's {URL}, {TITLE}, {DESCRIPTION} and {IMAGE} placeholders are meant to be
	/// replaced with real values before use.
	/// </summary>
	public const string VKShareUrl = "http://m.vk.com/share.php?url={URL}&title={TITLE}&description={DESCRIPTION}&image={IMAGE}&noparse=true";
	
	public enum Network { FB, GP, VK };

    private const string _defaultUrl = "http://dinorun.example";
    private const string _defaultTitle = "Dino Run";
    /// <summary>
    /// {SCORE} is a placeholder for the player's points.
    /// </summary>
    private const string _defaultDescription = "Я набрал {SCORE} очков!";
    private const string _defaultImage = "http://dinorun.example/data/upload/result_share.png";

    /// <summary>
    /// Shared link.
    /// </summary>
    /// <value>The url.</value>
    public static string Url
    {
        // Reads the saved "share_url" key, or the default when the key is absent. The setter
        // writes to the same key.
        get { return PlayerPrefs.GetString("share_url", _defaultUrl); }
        set { PlayerPrefs.SetString("share_url", value); }
    }

    /// <summary>
    /// Shared image.
    /// </summary>
    /// <value>The image.</value>
    public static string Image
    {
        get { return PlayerPrefs.GetString("share_image", _defaultImage); }
        set { PlayerPrefs.SetString("share_image", value); }
    }
}
