// Stand-in for the game engine (UnityEngine): the player's saved numbers by key, kept from run to
// run in a file beside the binary (File).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string File = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Dictionary<string, int> s_values;

        private static Dictionary<string, int> Values
        {
            get
            {
                return s_values ?? (s_values = System.IO.File.Exists(File)
                    ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(File))
                    : new Dictionary<string, int>());
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
        }
    }
}
