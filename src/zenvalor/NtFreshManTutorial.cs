using System.Collections.Generic;

namespace zenvalor
{
    /// <summary>
    /// Remembers, per screen, whether the player is still new to it (its hint stays shown).
    /// </summary>
    public class NtFreshManTutorial
    {
        public enum FreshManType
        {
            STORY,
        }

        private static NtFreshManTutorial _instance;

        private readonly Dictionary<FreshManType, bool> _isFreshMan = new Dictionary<FreshManType, bool>();

        public static NtFreshManTutorial GetInstance()
        {
            return _instance ?? (_instance = new NtFreshManTutorial());
        }

        /// <summary>True until the player put the hint away.</summary>
        public bool IsFreshMan(FreshManType type)
        {
            bool isFreshMan;
            return !_isFreshMan.TryGetValue(type, out isFreshMan) || isFreshMan;
        }

        public void ToggleFreshman(FreshManType type, bool isFreshMan)
        {
            _isFreshMan[type] = isFreshMan;
        }
    }
}
