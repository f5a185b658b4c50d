// Stand-in for the Unity engine's Renderer, MeshRenderer, SpriteRenderer and MeshFilter: nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material _material;

        public bool enabled { get; set; } = true;

        // One material per renderer, made on first use when none was set.
        public Material material
        {
            get { return _material ?? (_material = new Material()); }
            set { _material = value; }
        }

        public Material sharedMaterial { get { return material; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
}
