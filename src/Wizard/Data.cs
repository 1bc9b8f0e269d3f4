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

        public static readonly Master Master = new Master();
    }
}
