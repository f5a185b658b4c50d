// Stand-in for the Unity engine's Resources: text assets from <output>/Resources/<path>.json|.txt, else host-registered assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(), texts = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (texts.TryGetValue(path, out var cached)) return cached;
            // Unlike Unity, which loads assets packed at build time, this reads only .json and
            // then .txt files, and a file once read stays cached.
            foreach (var ext in new[] { ".json", ".txt" })
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file))
                {
                    var asset = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
                    texts[path] = asset;
                    return asset;
                }
            }
            return assets.TryGetValue(path, out var a) ? a : null;
        }
    }
}
