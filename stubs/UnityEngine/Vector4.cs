// Stand-in for the Unity engine's Vector4 value type (UILabel.drawingDimensions).
namespace UnityEngine
{
    public struct Vector4
    {
        public float y;
    }
}
