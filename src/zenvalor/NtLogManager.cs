namespace zenvalor
{
    /// <summary>
    /// Keeps the play logs the game reports; the battle log describes the next battle.
    /// </summary>
    public class NtLogManager
    {
        private static NtLogManager _instance;

        private readonly NtBattleLog _battleLog = new NtBattleLog();

        public static NtLogManager GetInstance()
        {
            return _instance ?? (_instance = new NtLogManager());
        }

        public NtBattleLog getBattleLog()
        {
            return _battleLog;
        }
    }
}
