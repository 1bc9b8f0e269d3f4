// Stand-in for the game engine (UnityEngine): how a renderer draws: a main texture and named
// shader values. Instantiate copies it (MemberwiseClone); the values live in an immutable map
// that each Set replaces, so a copy and its original never share a change.
using System.Collections.Immutable;

namespace UnityEngine
{
    public class Material : Object
    {
        private ImmutableDictionary<string, int> m_ints = ImmutableDictionary<string, int>.Empty;

        public Texture mainTexture { get; set; }

        public void SetInt(string name, int value)
        {
            m_ints = m_ints.SetItem(name, value);
        }

        /// <summary>The value last set under that name, or 0.</summary>
        public int GetInt(string name)
        {
            return m_ints.TryGetValue(name, out int value) ? value : 0;
        }
    }
}
