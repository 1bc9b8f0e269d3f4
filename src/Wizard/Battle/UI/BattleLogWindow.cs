/*
 * Shows the log as a window of rows. Show clears the old rows, sets the title and adds one prefab
 * row per entry. Each row is placed below the last, and every row but the last shows a separator.
 * Then the window is activated. The close button, wired once in Start, only hides the window, so
 * the next Show rebuilds it from scratch.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Wizard.Battle.UI
{
    /// <summary>
    /// The battle log window: its title, one BattleLogInfoItem row per entry with a separator
    /// between rows, and a close button.
    /// </summary>
    public class BattleLogWindow : MonoBehaviour
    {
        public enum BattleLogType
        {
            Battle,
        }

        /// <summary>
        /// Vertical spacing between rows, in the grid's local units.
        /// </summary>
        private const float ROW_HEIGHT = 80f;

        [SerializeField]
        private UILabel _title;

        [SerializeField]
        private GameObject _grid;

        [SerializeField]
        private BattleLogInfoItem _itemPrefab;

        [SerializeField]
        private UIButton _closeButton;

        private void Start()
        {
            // Registered once, in Start, so reopening the window adds no second handler.
            _closeButton.onClick.Add(new EventDelegate(() => gameObject.SetActive(false)));
        }

        public void Show(BattleLogType type, List<KeyValuePair<string, string>> logList)
        {
            foreach (Transform row in _grid.transform)
            {
                // Unity's Destroy takes effect at the end of the frame; the new rows are added
                // alongside the old ones until then.
                Destroy(row.gameObject);
            }
            // The enum name plus " log", so Battle gives "Battle log".
            _title.text = type + " log";
            for (int i = 0; i < logList.Count; i++)
            {
                BattleLogInfoItem item = NGUITools.AddChild(_grid, _itemPrefab.gameObject).GetComponent<BattleLogInfoItem>();
                // Row i sits at y = −80·i, so the third row (i = 2) is at −160.
                item.transform.localPosition = new Vector3(0f, -i * ROW_HEIGHT, 0f);
                item.SetDescValue(logList[i].Key, logList[i].Value);
                // The last row has no separator below it.
                item.SetActiveSepatator(i < logList.Count - 1);
            }
            gameObject.SetActive(true);
        }
    }
}
