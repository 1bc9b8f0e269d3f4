/*
 * Clones a hidden template button once per sub-chapter and gives each clone the sub-chapter's
 * texture, its summary title and a click that passes that sub-chapter to onSelect. The all button
 * gets its own texture and a click that calls onSelectAll. Both textures are loaded from the given
 * path with "_off" appended.
 */
using System;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The sub-chapter dialog's content: a button a sub-chapter and one for all.
    /// </summary>
    public class StoryChapterSelectDialog : MonoBehaviour
    {
        [SerializeField]
        private UIButton _subChapterOriginal;
        [SerializeField]
        private UIButton _allButton;
        [SerializeField]
        private UITexture _allTexture;

        public void Initialize(ScenarioSummary summary, StoryInfoData storyInfoData, Action<StoryInfoData.SubChapterData> onSelect, Action onSelectAll)
        {
            _subChapterOriginal.gameObject.SetActive(false);
            foreach (StoryInfoData.SubChapterData subChapter in storyInfoData.SubChapterDatas)
            {
                UIButton button = Instantiate(_subChapterOriginal, transform);
                button.name = "subchapter_" + subChapter.SubChapterId;
                button.gameObject.SetActive(true);
                button.GetComponent<UITexture>().mainTexture = LoadButtonTexture(subChapter.BtnLoadPath);
                ScenarioSummary.Data data = summary.GetData(AreaSelectUI.SelectStoryClassId, storyInfoData.chapter_id, subChapter.SubChapterId);
                // A sub-chapter with no summary data gets an empty title.
                button.GetComponentInChildren<UILabel>().text = data != null ? data.Title : "";
                // foreach gives each iteration its own subChapter, so every button's click passes
                // its own sub-chapter.
                EventDelegate.Add(button.onClick, () => onSelect(subChapter));
            }
            _allTexture.mainTexture = LoadButtonTexture(storyInfoData.AllReadButtonPath);
            // Handlers are added, not replaced, so a second Initialize adds a second call to the
            // all button and a second set of clones.
            EventDelegate.Add(_allButton.onClick, () => onSelectAll());
        }

        private static Texture LoadButtonTexture(string buttonPath)
        {
            var resources = Cute.Toolbox.ResourcesManager;
            return resources.LoadObject<Texture>(resources.GetAssetTypePath(buttonPath + "_off", Cute.ResourcesManager.AssetLoadPathType.StorySubChapterBtnTexture));
        }
    }
}
