// Stand-in for the Unity engine's Input: keys pressed and axes set by the host (Host.PressKey / Host.SetAxis).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0f; }

        // start of a frame: the keys pressed since the last frame are down (and held) during this frame only
        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset() { pressed.Clear(); down.Clear(); axes.Clear(); }
    }
}
