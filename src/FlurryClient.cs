/*
 * Starts a Flurry session on Start when the platform has an API key, and forwards events and the
 * session end to the NerdFlurry wrapper.
 */
using UnityEngine;

public class FlurryClient : Singleton<FlurryClient>
{
    public string IphoneApiKey;
    public string IpadApiKey;
    public string AndroidApiKey;

    string _currApiKey = string.Empty;

    /// <summary>
    /// This field is static so the static LogEvent can reach the instance that Start created.
    /// </summary>
    static NerdFlurry mNerdFlurry = null;

    void Start ()
    {
	switch (Application.platform) {

	case RuntimePlatform.Android:
	    _currApiKey = AndroidApiKey;
	    break;
	case RuntimePlatform.IPhonePlayer:
	    break;
	}
		

	print ("Flurry Api Key is: " + _currApiKey);

	mNerdFlurry = new NerdFlurry ();

	// The wrapper is created even without a key; only the session start is skipped.
	if (!string.IsNullOrEmpty (_currApiKey)) {
	    mNerdFlurry.StartSession (_currApiKey);
	}
    }

    /// <summary>
    /// Only iOS and Android go past this check. There it expects Start to have created mNerdFlurry
    /// already.
    /// </summary>
    public static void LogEvent (string eventName)
    {
	if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
	    return;

	mNerdFlurry.LogEvent (eventName, false);
    }

    void OnApplicationQuit ()
    {
	if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android)
	    return;

	mNerdFlurry.EndSession ();
    }
}
