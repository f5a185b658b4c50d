// Stand-in for the Unity engine's PlayerPrefs: a key-value store kept in <Folder>/prefs.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string _folder;
        static Dictionary<string, object> cache;   // null until the file is read

        // The host's reset forgets what was not read back from the file, as an app restart does.
        static PlayerPrefs() { Host.Resetting += () => cache = null; }

        // The folder of prefs.json: set by the host or tests; null restores the default
        // (env RUNNER_PREFS_DIR, else <local app data>/RunnerGame). Changing it drops the cache.
        public static string Folder
        {
            get
            {
                if (_folder != null) return _folder;
                string env = Environment.GetEnvironmentVariable("RUNNER_PREFS_DIR");
                return !string.IsNullOrEmpty(env) ? env
                    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RunnerGame");
            }
            set { _folder = value; cache = null; }
        }

        static string FilePath { get { return Path.Combine(Folder, "prefs.json"); } }

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (cache != null) return cache;
                cache = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return cache;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(FilePath)))
                {
                    JsonElement root = doc.RootElement, part;
                    if (root.TryGetProperty("int", out part))
                        foreach (JsonProperty p in part.EnumerateObject()) cache[p.Name] = p.Value.GetInt32();
                    if (root.TryGetProperty("float", out part))
                        foreach (JsonProperty p in part.EnumerateObject()) cache[p.Name] = (float)p.Value.GetDouble();
                    if (root.TryGetProperty("string", out part))
                        foreach (JsonProperty p in part.EnumerateObject()) cache[p.Name] = p.Value.GetString();
                }
                return cache;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

        /// <summary>
        /// Set only changes the in-memory values, and only Save writes them out, while Unity also
        /// writes pending values on its own when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetFloat(string key, float value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }

        public static void Save()
        {
            var ints = new SortedDictionary<string, int>();
            var floats = new SortedDictionary<string, double>();
            var strings = new SortedDictionary<string, string>();
            foreach (KeyValuePair<string, object> kv in Prefs)
            {
                if (kv.Value is int i) ints[kv.Key] = i;
                else if (kv.Value is float f) floats[kv.Key] = f;
                else strings[kv.Key] = (string)kv.Value;
            }
            var all = new Dictionary<string, object> { { "int", ints }, { "float", floats }, { "string", strings } };
            Directory.CreateDirectory(Folder);
            // Unity keeps prefs in platform storage such as the registry or a plist; here they go
            // into one JSON object with "int", "float" and "string" sections and sorted keys,
            // which the Prefs getter reads back.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }
    }
}
