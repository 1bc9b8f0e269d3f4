namespace Wizard
{
    /// <summary>
    /// The game's data: master tables and what the server told the game.
    /// </summary>
    public static class Data
    {
        private static TextTable _systemText;

        public static TextTable SystemText
        {
            get
            {
                if (_systemText == null)
                {
                    _systemText = new TextTable("Master/SystemText");
                }
                return _systemText;
            }
        }

        private static StorySection _storySection;
        private static Master _master;

        /// <summary>The story info the server told for the section and character being played.</summary>
        public static StoryInfo StoryInfo = new StoryInfo();

        /// <summary>What the server told the game about the user when it loaded.</summary>
        public static LoadData Load = new LoadData();

        /// <summary>The deck format being played.</summary>
        public static Format CurrentFormat;

        public static StorySection StorySection
        {
            get { return _storySection ?? (_storySection = new StorySection()); }
        }

        public static Master Master
        {
            get { return _master ?? (_master = new Master()); }
        }
    }
}
