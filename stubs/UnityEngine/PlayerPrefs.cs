// Stand-in for the UnityEngine game engine API (not available here): PlayerPrefs, kept in a plain text
// file (one key=value line each) so that a second start finds what the first saved. FilePath is an
// addition.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path;
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        /// <summary>
        /// The file the values live in. Setting it loads that file (a missing file is empty). Default:
        /// the PLAYERPREFS environment variable if set, else PlayerPrefs.txt in the current directory.
        /// </summary>
        public static string FilePath
        {
            set
            {
                path = value;
                values.Clear();
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int cut = line.LastIndexOf('=');
                        int number;
                        if (cut > 0 && int.TryParse(line.Substring(cut + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                        {
                            values[line.Substring(0, cut)] = number;
                        }
                    }
                }
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            EnsureLoaded();
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool HasKey(string key)
        {
            EnsureLoaded();
            return values.ContainsKey(key);
        }

        /// <summary>Stores the value and writes the whole file at once.</summary>
        public static void SetInt(string key, int value)
        {
            EnsureLoaded();
            values[key] = value;
            List<string> keys = new List<string>(values.Keys);
            keys.Sort(StringComparer.Ordinal);
            StringBuilder text = new StringBuilder();
            foreach (string k in keys)
            {
                text.Append(k).Append('=').Append(values[k].ToString(CultureInfo.InvariantCulture)).Append('\n');
            }
            string directory = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            File.WriteAllText(path, text.ToString());
        }

        static void EnsureLoaded()
        {
            if (path == null)
            {
                string fromEnvironment = Environment.GetEnvironmentVariable("PLAYERPREFS");
                FilePath = string.IsNullOrEmpty(fromEnvironment) ? "PlayerPrefs.txt" : fromEnvironment;
            }
        }
    }
}
