// Stand-in for the Unity engine's Matrix4x4 (only passed from Transform.localToWorldMatrix to Gizmos.matrix).
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public static Matrix4x4 identity { get { return new Matrix4x4(); } }
    }
}
