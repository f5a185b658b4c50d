/*
 * Adds an AnalyticsPlugin component on Start and keeps it in a static field for static event
 * tracking.
 */
using UnityEngine;

public class GAClient : MonoBehaviour
{
    public string IosIdentificator = "YOUR_GA_IOS_TRACKING_ID";
    public string AndroidIdentificator = "YOUR_GA_ANDROID_TRACKING_ID";
    static AnalyticsPlugin gaapps;

    void Start ()
    {
	string version = "MAX dinoterra";
	string bundle = "0.8";
	
	// The plugin is created at runtime on this same GameObject and started with
	// AndroidIdentificator.
	gaapps = this.gameObject.AddComponent<AnalyticsPlugin> ();
	gaapps.API_KEY = AndroidIdentificator;
	gaapps.StartSession ();
    }
    void OnApplicationExit ()
    {
    }

    public static void TrackEvent (string category, string label)
    {
	// Before Start has run, events are dropped instead of sent.
	if (gaapps != null) {
	    gaapps.LogEvent (category, label);
	}
    }
   
    void Update ()
    {
	

    }
}
