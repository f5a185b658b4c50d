// Stand-in for the Unity engine's TextAsset (made by Resources.Load from a data file).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }
    }
}
