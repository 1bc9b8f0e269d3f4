// Stand-in for the game engine (UnityEngine): the player's saved numbers by key, kept from run to
// run in a file beside the binary (FilePath).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        public static string FilePath = Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.json");

        private static Dictionary<string, int> s_values;

        private static Dictionary<string, int> Values
        {
            get
            {
                return s_values ?? (s_values = System.IO.File.Exists(FilePath)
                    ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(FilePath))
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
            System.IO.File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
