/*
 * Sets the summary text and the replay and subtitle marks, then clones a hidden template button
 * for each battle setting, labelled with its leader's name. A tap writes that name into the select
 * label and calls onSelect.
 */
using System;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The summary dialog's content with a button a leader of the battle settings.
    /// </summary>
    public class StoryLeaderSelectSummaryDialog : MonoBehaviour
    {
        [SerializeField]
        private UILabel _summaryLabel;
        [SerializeField]
        private GameObject _replay;
        [SerializeField]
        private GameObject _subtitles;
        [SerializeField]
        private UIButton _leaderOriginal;
        [SerializeField]
        private UILabel _selectLabel;

        public void SetLeaderSelectSummary(string summary, bool isEnableReplay, bool isShowSubtitles, StoryInfoData storyInfoData, Action<ClassCharacterMasterData> onSelect)
        {
            _summaryLabel.text = summary;
            _replay.SetActive(isEnableReplay);
            _subtitles.SetActive(isShowSubtitles);
            _leaderOriginal.gameObject.SetActive(false);
            foreach (BattleSettingData setting in storyInfoData.BattleSettingDatas)
            {
                ClassCharacterMasterData leader = GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(setting.CharaID);
                UIButton button = Instantiate(_leaderOriginal, _leaderOriginal.transform.parent);
                button.name = "leader_" + leader.chara_id;
                button.gameObject.SetActive(true);
                button.GetComponentInChildren<UILabel>().text = leader.name;
                // leader is declared in the loop body, so each closure keeps its own leader.
                Action select = () =>
                {
                    _selectLabel.text = leader.name;
                    onSelect(leader);
                };
                EventDelegate.Add(button.onClick, () => select());
                // A leader is picked at once only while the select label is empty, so a fresh
                // dialog starts with the first leader chosen. If the label already holds text
                // before the loop, no leader is picked.
                if (_selectLabel.text == "")
                {
                    select();
                }
            }
        }
    }
}
