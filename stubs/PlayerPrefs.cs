// Stand-in for the engine's saved preferences (UnityEngine.PlayerPrefs) and the PlayerPrefsX array
// helper: values are kept in a text file, written on every change, so that the next launch reads
// them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string filePath = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        /// <summary>The stand-in's setting: where the values are kept. Setting it reads them anew.</summary>
        public static string FilePath
        {
            get { return filePath; }
            set { filePath = value; values = null; }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(filePath))
                    {
                        foreach (string line in File.ReadAllLines(filePath))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3) continue;
                            string value = Uri.UnescapeDataString(parts[2]);
                            if (parts[0] == "i") values[parts[1]] = int.Parse(value, CultureInfo.InvariantCulture);
                            else if (parts[0] == "f") values[parts[1]] = float.Parse(value, CultureInfo.InvariantCulture);
                            else values[parts[1]] = value;
                        }
                    }
                }
                return values;
            }
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        /// <summary>
        /// Unity keeps set values in memory and writes them to disk only on PlayerPrefs.Save or a
        /// normal quit, while this stub rewrites its whole file on each Set. Unity also has GetInt,
        /// GetFloat and GetString overloads that take a default, which this stub lacks.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + pair.Key + "\t" + Uri.EscapeDataString(text));
            }
            File.WriteAllLines(filePath, lines);
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key) { return Get(key, ""); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(filePath);
        }
    }
}

public static class PlayerPrefsX
{
    public static bool SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", intArray));
        return true;
    }

    /// <summary>A key never set gives an empty array.</summary>
    public static int[] GetIntArray(string key)
    {
        string stored = PlayerPrefs.GetString(key);
        if (stored.Length == 0) return new int[0];
        return Array.ConvertAll(stored.Split(','), int.Parse);
    }
}
