// Stand-in for the Unity engine's enums KeyCode, LogType, RuntimePlatform, SystemLanguage, FullScreenMovieControlMode.
namespace UnityEngine
{
    public enum KeyCode
    {
        Return = 13,
        Alpha1 = 49, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6,
        B = 98, C = 99, I = 105, O = 111, P = 112, R = 114, S = 115, T = 116, W = 119,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304
    }

    /// <summary>
    /// Without Unity's Assert after Error, later values are one lower.
    /// </summary>
    public enum LogType { Error, Warning, Log, Exception }

    public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }

    public enum SystemLanguage { English = 10, Russian = 30 }

    public enum FullScreenMovieControlMode { Hidden }
}
