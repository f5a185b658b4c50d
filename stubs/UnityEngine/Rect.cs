// Stand-in for the Unity engine's Rect value type.
namespace UnityEngine
{
    public struct Rect
    {
        public Rect(float left, float top, float width, float height) { }
    }
}
