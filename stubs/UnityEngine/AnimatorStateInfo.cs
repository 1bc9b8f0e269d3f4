// Stand-in for the game engine (UnityEngine): the state an Animator is in: its name, its length in
// seconds and how far it has played (1 is one whole length). The default is no state at all.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private readonly string m_name;
        private readonly float m_length;
        private readonly float m_normalizedTime;

        internal AnimatorStateInfo(string name, float length, float normalizedTime)
        {
            m_name = name;
            m_length = length;
            m_normalizedTime = normalizedTime;
        }

        public float length
        {
            get { return m_length; }
        }

        public float normalizedTime
        {
            get { return m_normalizedTime; }
        }

        /// <summary>Whether this is the state of that name, alone or after its layer ("Base Layer.idle").</summary>
        public bool IsName(string name)
        {
            return m_name != null && (name == m_name || name == "Base Layer." + m_name);
        }
    }
}
