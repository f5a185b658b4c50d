// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUILayoutOption): there is no GUI pass, nothing is drawn or clicked.
namespace UnityEngine
{
    public class GUI
    {
        public delegate void WindowFunction(int id);

        public static Color color { get; set; } = Color.white;
    }

    public sealed class GUILayoutOption { }

    public class GUILayout
    {
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        /// <summary>
        /// Never calls func, so window contents never run, unlike Unity, which calls it each GUI
        /// pass.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) { return screenRect; }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { return selected; }
        public static string TextArea(string text, params GUILayoutOption[] options) { return text; }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
    }
}
