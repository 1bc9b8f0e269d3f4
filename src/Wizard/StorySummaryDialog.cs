/*
 * Sets the summary text and the replay and subtitle marks; the class label is shown, and filled,
 * only for Quest summaries.
 */
using System.Linq;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The content of a chapter's summary dialog.
    /// </summary>
    public class StorySummaryDialog : MonoBehaviour
    {
        public enum SummaryType
        {
            Type,
            Quest,
        }

        [SerializeField]
        private UILabel _summaryLabel;
        [SerializeField]
        private GameObject _replay;
        [SerializeField]
        private GameObject _subtitles;
        [SerializeField]
        private UILabel _classLabel;

        public void SetSummary(string summary, bool isEnableReplay, bool isShowSubtitles, StoryInfoData storyInfoData, SummaryType summaryType)
        {
            _summaryLabel.text = summary;
            _replay.SetActive(isEnableReplay);
            _subtitles.SetActive(isShowSubtitles);
            _classLabel.gameObject.SetActive(summaryType == SummaryType.Quest);
            if (summaryType == SummaryType.Quest)
            {
                // With classes 1 and 3 this gives the Story_0090 text followed by the Class_1 and
                // Class_3 texts, joined by ", ".
                _classLabel.text = SystemText.Get("Story_0090") + string.Join(", ", storyInfoData.AvailableDeckClassList.Select(classId => SystemText.Get("Class_" + classId)));
            }
        }
    }
}
