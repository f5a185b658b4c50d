// Stand-in for the Google Analytics plugin component (AnalyticsPlugin): records and prints each call.
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsPlugin : MonoBehaviour
{
    public static readonly List<string> Events = new List<string>();

    public string API_KEY;

    static AnalyticsPlugin()
    {
        Host.Resetting += () => Events.Clear();
    }

    static void Record(string e)
    {
        Events.Add(e);
        Debug.Log("[GoogleAnalytics] " + e);
    }

    public void StartSession() { Record("StartSession " + API_KEY); }

    public void LogEvent(string category, string label) { Record("LogEvent " + category + " " + label); }
}
