// Stand-in for the Unity engine's Time: figures of the host's simulated frame loop (fixed 0.02 s step).
namespace UnityEngine
{
    public class Time
    {
        internal const float Step = 0.02f;
        internal static double t, real;
        internal static float delta;
        static float scale = 1f;

        public static float time { get { return (float)t; } }
        public static float deltaTime { get { return delta; } }
        public static float fixedDeltaTime { get { return Step; } }
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

        internal static void Reset() { t = real = 0; delta = 0f; scale = 1f; frameCount = 0; }
    }
}
