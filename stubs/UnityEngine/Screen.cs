// Stand-in for the Unity engine's Screen: a fixed size the host may set.
namespace UnityEngine
{
    public class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 768;
    }
}
