// Stand-in for the Unity engine's BoxCollider: an axis-aligned box (rotation ignored) for triggers.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            var s = transform.lossyScale;
            var c = transform.position + Vector3.Scale(center, s);
            var h = TMath.Abs(Vector3.Scale(size, s)) * 0.5f;
            min = c - h; max = c + h;
        }
    }
}
