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

        public static NtFreshManTutorial GetInstance()
        {
            return _instance ?? (_instance = new NtFreshManTutorial());
        }

        /// <summary>True until the player put the hint away.</summary>
        public bool IsFreshMan(FreshManType type)
        {
            return !Wizard.PlayerPrefsWrapper.GetBool("NOT_FRESHMAN_" + type);
        }

        public void ToggleFreshman(FreshManType type, bool isFreshMan)
        {
            Wizard.PlayerPrefsWrapper.SetBool("NOT_FRESHMAN_" + type, !isFreshMan);
        }
    }
}
