// Part of the Unity engine stand-in (not the real engine): PlayerPrefs, kept in memory and saved as JSON (path: env CABINET_PREFS).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// All values live in one dictionary that is read from the JSON file on first use and written
    /// back only when Save runs, split into int, float and string sections with keys in ordinal
    /// order. A file that cannot be read only logs a warning and keeps whatever was read before the
    /// error.
    /// </summary>
    public class PlayerPrefsException : Exception { public PlayerPrefsException(string error) : base(error) { } }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        static string s_path;
        static bool s_loaded;

        /// <summary>host-only: the file that Save writes (and Load read).</summary>
        public static string FilePath => s_path ?? DefaultPath;
        static string DefaultPath
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("CABINET_PREFS");
                return string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json") : env;
            }
        }

        /// <summary>host-only: point PlayerPrefs at a file and read it (an absent file gives empty prefs).</summary>
        public static void Load(string path)
        {
            s_path = path; s_values.Clear(); s_loaded = true;
            if (!File.Exists(path)) return;
            try
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(path));
                foreach (var section in doc.RootElement.EnumerateObject())
                    foreach (var p in section.Value.EnumerateObject())
                    {
                        if (section.Name == "int") s_values[p.Name] = p.Value.GetInt32();
                        else if (section.Name == "float") s_values[p.Name] = p.Value.GetSingle();
                        else if (section.Name == "string") s_values[p.Name] = p.Value.GetString();
                    }
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message); }
        }
        static void Ensure() { if (!s_loaded) Load(FilePath); }
        internal static void ResetMemory() { s_values.Clear(); s_loaded = true; }

        public static void Save()
        {
            Ensure();
            var path = FilePath;
            var dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (var section in new[] { "int", "float", "string" })
                {
                    w.WriteStartObject(section);
                    var keys = new List<string>(s_values.Keys); keys.Sort(StringComparer.Ordinal);
                    foreach (var k in keys)
                    {
                        var v = s_values[k];
                        if (section == "int" && v is int i) w.WriteNumber(k, i);
                        else if (section == "float" && v is float f) w.WriteNumber(k, f);
                        else if (section == "string" && v is string s) w.WriteString(k, s);
                    }
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            File.WriteAllBytes(path, ms.ToArray());
        }

        public static void SetInt(string key, int value) { Ensure(); s_values[key] = value; }
        public static void SetFloat(string key, float value) { Ensure(); s_values[key] = value; }
        public static void SetString(string key, string value) { Ensure(); s_values[key] = value ?? ""; }
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) { Ensure(); return s_values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) { Ensure(); return s_values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) { Ensure(); return s_values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { Ensure(); return s_values.ContainsKey(key); }
        public static void DeleteKey(string key) { Ensure(); s_values.Remove(key); }
        public static void DeleteAll() { Ensure(); s_values.Clear(); }
    }
}
