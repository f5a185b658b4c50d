/*
 * Sends one event name to Flurry, Google Analytics and AppsFlyer, but only outside the editor.
 */
using UnityEngine;

public struct AnalyticsClient
{
    public static void LogEvent (string eventName)
    {
	if (!Application.isEditor) {
	    FlurryClient.LogEvent (eventName);
	    GAClient.TrackEvent ("main", eventName);
	    AppsFlyer.trackEvent ("main", eventName);
	}


    }
}
