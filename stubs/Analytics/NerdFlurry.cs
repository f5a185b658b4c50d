// Stand-in for the Flurry plugin (NerdFlurry): records and prints each call.
using System.Collections.Generic;
using UnityEngine;

public class NerdFlurry
{
    public static readonly List<string> Events = new List<string>();

    static NerdFlurry()
    {
        Host.Resetting += () => Events.Clear();
    }

    static void Record(string e)
    {
        Events.Add(e);
        Debug.Log("[Flurry] " + e);
    }

    /// <summary>
    /// Only records and prints; the real plugin reports sessions to Flurry.
    /// </summary>
    public void StartSession(string apiKey) { Record("StartSession " + apiKey); }

    public void LogEvent(string eventName, bool timed) { Record("LogEvent " + eventName + (timed ? " (timed)" : "")); }

    public void EndSession() { Record("EndSession"); }
}
