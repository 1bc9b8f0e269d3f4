/*
 * Collects the battle's log entries and passes them to the window it was built with. The newest
 * instance is also reachable as a static. Entries are only appended in the order events happen;
 * this class never removes them. Each ShowLog hands the whole list to the window.
 */
using System.Collections.Generic;

namespace Wizard.Battle.UI
{
    /// <summary>
    /// The current battle's log: one entry (description and value) per event, shown in the battle
    /// log window.
    /// </summary>
    public class BattleLogManager
    {
        /// <summary>
        /// Overwritten by each constructor, so GetInstance returns the latest manager, or null
        /// before any is built.
        /// </summary>
        private static BattleLogManager _instance;

        private readonly BattleLogWindow _window;
        private readonly List<KeyValuePair<string, string>> _logList = new List<KeyValuePair<string, string>>();

        public BattleLogManager(BattleLogWindow window)
        {
            _window = window;
            _instance = this;
        }

        public static BattleLogManager GetInstance()
        {
            return _instance;
        }

        public void AddLog(string description, string value)
        {
            // The order of entries is the order of the calls, and that is the order the window
            // lists them in.
            _logList.Add(new KeyValuePair<string, string>(description, value));
        }

        public void ShowLog(BattleLogWindow.BattleLogType type, bool isPlaySe)
        {
            if (isPlaySe)
            {
                GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_BTN_DECIDE);
            }
            // Passes the list itself; the window rebuilds its rows from it on every call.
            _window.Show(type, _logList);
        }
    }
}
