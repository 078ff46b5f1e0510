// Stands in for UnityEngine.PlayerPrefs: kept as JSON in the file named by GAME_PREFS_FILE (default playerprefs.json in the working folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_PREFS_FILE");
                return Path.GetFullPath(string.IsNullOrEmpty(path) ? "playerprefs.json" : path);
            }
        }

        static Dictionary<string, object> Values => values ??= Read();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;

        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void Save()
        {
            var data = new Dictionary<string, object>
            {
                ["ints"] = Values.Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value),
                ["floats"] = Values.Where(p => p.Value is float).ToDictionary(p => p.Key, p => p.Value),
                ["strings"] = Values.Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value)
            };
            var path = FilePath;
            var folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            File.WriteAllText(path, JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
        }

        /// <summary>Forgets the values in memory; they are read from the file again on next use.</summary>
        internal static void Reload() => values = null;

        /// <summary>
        /// Every Set writes the whole file right away in this stub. Unity keeps changes in memory
        /// and writes them on Save or when the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static Dictionary<string, object> Read()
        {
            var read = new Dictionary<string, object>();
            var path = FilePath;
            if (!File.Exists(path))
                return read;
            try
            {
                using var doc = JsonDocument.Parse(File.ReadAllText(path));
                foreach (var section in doc.RootElement.EnumerateObject())
                    foreach (var p in section.Value.EnumerateObject())
                        read[p.Name] = section.Name switch
                        {
                            "ints" => p.Value.GetInt32(),
                            "floats" => p.Value.GetSingle(),
                            _ => (object)p.Value.GetString()
                        };
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is FormatException)
            {
                Console.Error.WriteLine("PlayerPrefs: ignoring unreadable " + path + ": " + e.Message);
            }
            return read;
        }
    }
}
