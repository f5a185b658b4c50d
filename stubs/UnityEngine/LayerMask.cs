// Stand-in for the Unity engine's LayerMask: the game's own layer names are not defined (-1).
namespace UnityEngine
{
    public struct LayerMask
    {
        // An undefined layer name gives -1, as in the engine.
        public static int NameToLayer(string layerName) { return -1; }
    }
}
