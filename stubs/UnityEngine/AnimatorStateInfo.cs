// Stand-in for the game engine (UnityEngine): the state an Animator is in: its name and its length
// in seconds. The default is no state at all.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string m_name;
        private readonly float m_length;

        internal AnimatorStateInfo(string name, float length)
        {
            m_name = name;
            m_length = length;
        }

        public float length
        {
            get { return m_length; }
        }

        /// <summary>Whether this is the state of that name, alone or after its layer ("Base Layer.idle").</summary>
        public bool IsName(string name)
        {
            return m_name != null && (name == m_name || name == "Base Layer." + m_name);
        }
    }
}
