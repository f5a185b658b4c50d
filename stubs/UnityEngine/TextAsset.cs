// Stand-in for the Unity engine's TextAsset (made by Resources.Load from a data file).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly string _text;

        public TextAsset(string text) { _text = text; }

        public string text { get { return _text; } }
    }
}
