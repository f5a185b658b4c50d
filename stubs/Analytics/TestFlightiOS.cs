// Stand-in for the TestFlight iOS plugin (used only in iOS builds): prints each call.
using UnityEngine;

public static class TestFlightiOS
{
    public static void Log(string message) { Debug.Log("[TestFlight] Log " + message); }

    public static void TakeOff(string token) { Debug.Log("[TestFlight] TakeOff " + token); }

    public static void PassCheckpoint(string checkpoint) { Debug.Log("[TestFlight] PassCheckpoint " + checkpoint); }
}
