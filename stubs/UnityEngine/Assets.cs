// Stand-in for the Unity engine's asset types (Mesh, Material, Shader, Texture, Texture2D, Sprite, AudioClip): no GPU or sound, they only keep what the code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Shader shader { get; set; }

        // A color never set reads as white.
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public void SetFloat(string propertyName, float value) { }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        readonly byte[] data;

        public Texture2D() { }
        internal Texture2D(byte[] data) { this.data = data; }

        // The bytes it was made from (a downloaded image), else none.
        public byte[] EncodeToPNG() { return data ?? new byte[0]; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }
}
