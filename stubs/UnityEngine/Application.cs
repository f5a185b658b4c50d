// Stand-in for the Unity engine's Application: settings the host sets, level loading through Host scenes, URLs recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>
        /// These are writable here; in Unity, platform, isEditor, systemLanguage and isPlaying are
        /// read-only.
        /// </summary>
        public static RuntimePlatform platform { get; set; }
        public static bool isEditor { get; set; }
        public static SystemLanguage systemLanguage { get; set; }
        public static bool isPlaying { get; set; }
        public static string loadedLevelName { get; internal set; } = "";

        static Application() { Reset(); }

        internal static void Reset()
        {
            platform = RuntimePlatform.WindowsPlayer;
            isEditor = false;
            isPlaying = true;
            systemLanguage = SystemLanguage.English;
            loadedLevelName = "";
            OpenedUrls.Clear();
            logCallback = null;
        }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        public static void OpenURL(string url)
        {
            // The URL is only recorded and printed, whereas Unity opens it.
            OpenedUrls.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        // additive loads happen at the end of the current frame, as in the engine
        public static void LoadLevelAdditive(string name) { LoadLevelAdditiveAsync(name); }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            var op = new AsyncOperation();
            if (Host.scenes.ContainsKey(levelName)) Host.pendingLoads.Add((levelName, op));
            else
            {
                Debug.LogError("Level '" + levelName + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                op.isDone = true;
            }
            return op;
        }
    }
}
