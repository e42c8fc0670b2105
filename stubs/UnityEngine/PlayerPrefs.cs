// Stands in for the Unity engine: PlayerPrefs, kept in memory.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps preferences in one static dictionary for the run only, unlike Unity, which saves them
    /// to disk between runs.
    /// </summary>
    public class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

        private static T Get<T>(string key, T defaultValue)
        {
            object value;
            return s_Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key)
        {
            return Get(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            s_Values[key] = value;
        }

        public static string GetString(string key)
        {
            return Get(key, string.Empty);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            s_Values[key] = value;
        }

        public static void DeleteAll()
        {
            s_Values.Clear();
        }

        public static void Save()
        {
            // The values live in memory for the run: there is no file to write.
        }
    }
}
