using UnityEngine;

public class TestFlightUnity
{
    public static void Log(string message)
    {
#if UNITY_IOS && !UNITY_EDITOR
		TestFlightiOS.Log(message);
#endif
    }

    public static void TakeOff(string token)
    {
#if UNITY_IOS && !UNITY_EDITOR
		TestFlightiOS.TakeOff(token);
#endif
    }

    public static void PassCheckpoint(string checkpoint)
    {
#if UNITY_IOS && !UNITY_EDITOR
		TestFlightiOS.PassCheckpoint(checkpoint);
#endif
    }
}
