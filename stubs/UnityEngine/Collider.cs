// Stand-in for the Unity engine's Collider: trigger bounds checked by the host each fixed step (no physics).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }
}
