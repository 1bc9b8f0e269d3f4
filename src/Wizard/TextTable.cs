using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// A table of the game's texts by key, read from a master file of key and text pairs.
    /// </summary>
    public class TextTable
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public TextTable(string masterPath)
        {
            JsonData data = JsonMapper.ToObject(Resources.Load<TextAsset>(masterPath).text);
            foreach (string key in data.Keys)
            {
                _texts[key] = (string)data[key];
            }
        }

        /// <summary>The text of the key; the key itself where the table has none.</summary>
        public string Get(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>The text of the key with its {0}, {1} … filled in.</summary>
        public string Get(string key, string[] args)
        {
            return string.Format(Get(key), args);
        }
    }
}
