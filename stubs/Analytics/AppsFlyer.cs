// Stand-in for the AppsFlyer plugin: records and prints each event.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static readonly List<string> Events = new List<string>();

    static AppsFlyer()
    {
        Host.Resetting += () => Events.Clear();
    }

    public static void trackEvent(string eventName, string eventValue)
    {
        string e = "trackEvent " + eventName + " " + eventValue;
        Events.Add(e);
        Debug.Log("[AppsFlyer] " + e);
    }
}
