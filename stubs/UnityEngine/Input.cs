// Stands in for the Unity engine's input and saved preferences. Input answers from state that the
// host sets; PlayerPrefs live in a text file that the host names, one key=value a line.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Escape,
        F
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        /// <summary>
        /// Unlike Unity, where GetKey stays true while a key is held, here it is true only in the
        /// frame after Press, the same as GetKeyDown.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        // Held until changed.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        // Down for the next frame only.
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string path;

        // Setting the file loads what it holds; null keeps them in memory only.
        public static string Path
        {
            get { return path; }
            set
            {
                path = value;
                values.Clear();
                if (path != null && File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0)
                        {
                            values[line.Substring(0, eq)] = line.Substring(eq + 1);
                        }
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out string value) && int.TryParse(value, out int n) ? n : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            // Each set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            if (path != null)
            {
                var lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in values)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
                File.WriteAllLines(path, lines);
            }
        }
    }
}
