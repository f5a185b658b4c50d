// Stand-in for the Unity engine's Screen: a fixed size.
namespace UnityEngine
{
    public class Screen
    {
        public static int width { get { return 1024; } }
    }
}
