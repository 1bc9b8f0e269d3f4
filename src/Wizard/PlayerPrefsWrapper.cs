namespace Wizard
{
    /// <summary>
    /// The player's saved settings by key, numbers and switches, kept by the engine from run to run.
    /// </summary>
    public static class PlayerPrefsWrapper
    {
        public const string LAST_STORY_SECTION_ID = "LAST_STORY_SECTION_ID";
        public const string LAST_STORY_ID = "LAST_STORY_ID";
        public const string LAST_BATTLE_DECK_ID = "LAST_BATTLE_DECK_ID";
        public const string LAST_SELECT_DECK_FORMAT = "LAST_SELECT_DECK_FORMAT";
        public const string IS_SKIP_CLEARED_STORY_BATTLE = "IS_SKIP_CLEARED_STORY_BATTLE";
        public const string MOVIE_SUBTITLES = "MOVIE_SUBTITLES";

        /// <summary>The saved number; 0 if none.</summary>
        public static int GetValue(string key)
        {
            return UnityEngine.PlayerPrefs.GetInt(key);
        }

        public static void SetValue(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }

        public static bool GetBool(string key)
        {
            return GetValue(key) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            SetValue(key, value ? 1 : 0);
        }
    }
}
