/*
 * SetChapterData fills the header, title, maintenance mark and cleared mask from a chapter's data,
 * then applies its clear state. The clear state sets the badge text and hides the badge only for
 * NotCleared. UpdateSelectStatus shows the selection frame on the selected index and scales every
 * other entry down, either at once or gradually across calls. A clear effect hides the badge while
 * it plays and shows it again at the end, and taps go out through OnClick.
 */
using System;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// A chapter's button in the story select's list.
    /// </summary>
    public class ChapterSelectButton : MonoBehaviour
    {
        private const float SCALE_UNSELECTED = 0.8f;
        /// <summary>
        /// Share of the gap to the target scale closed on each interpolated call: going from 1
        /// toward 0.8, the entry's scale becomes 0.94, then 0.898.
        /// </summary>
        private const float SCALE_INTERP_RATE = 0.3f;

        [SerializeField]
        private UITexture _header;
        [SerializeField]
        private UILabel _titleLabel;
        [SerializeField]
        private GameObject _select;
        [SerializeField]
        private GameObject _clear;
        [SerializeField]
        private UILabel _clearLabel;
        [SerializeField]
        private GameObject _clearedMask;
        [SerializeField]
        private GameObject _maintenance;
        [SerializeField]
        private GameObject _tapEffectLocator;

        public Action OnClick;

        public Transform ClearLabelTransform
        {
            get { return _clear.transform; }
        }

        public GameObject TapEffectLocator
        {
            get { return _tapEffectLocator; }
        }

        /// <summary>
        /// The asset name joins the selected section id and the chapter id, padded to two digits,
        /// with an underscore, so chapter 7 gives a name ending in "_07".
        /// </summary>
        public static string GetHeaderPath(AreaSelectUI.ChapterData chapterData, bool isLoadPath)
        {
            return Cute.Toolbox.ResourcesManager.GetAssetTypePath(AreaSelectUI._selectSectionId + "_" + chapterData.ChapterID.ToString("00"),
                Cute.ResourcesManager.AssetLoadPathType.StoryChapterHeader, isLoadPath);
        }

        public void SetChapterData(AreaSelectUI.ChapterData chapterData, AreaSelectUI areaSelectUI, UIScrollView scrollView)
        {
            _header.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(GetHeaderPath(chapterData, true));
            _titleLabel.text = areaSelectUI.GetChapterTitleStory(AreaSelectUI.SelectStoryClassId, chapterData.ChapterID);
            _maintenance.SetActive(chapterData.IsUnderMaintenance);
            _clearedMask.SetActive(areaSelectUI.IsUseChapterListClearedMask && chapterData.IsCleared);
            UpdateClearState(chapterData.ClearState);
        }

        public void UpdateClearState(AreaSelectUI.ChapterClearStatus clearStatus)
        {
            _clearLabel.text = SystemText.Get(clearStatus == AreaSelectUI.ChapterClearStatus.Cleared ? "Story_0080" : "Story_0081");
            // A status that is neither Cleared nor NotCleared still shows the badge, with the
            // Story_0081 text.
            SetClearVisible(clearStatus != AreaSelectUI.ChapterClearStatus.NotCleared);
        }

        public void SetClearVisible(bool isVisible)
        {
            _clear.SetActive(isVisible);
        }

        public void OnStartClearEffect()
        {
            SetClearVisible(false);
        }

        public void OnFinishClearEffect()
        {
            SetClearVisible(true);
        }

        public void UpdateSelectStatus(int selectIndex, int index, AreaSelectUI areaSelectUI, bool isInterpScale, UIScrollView scrollView)
        {
            _select.SetActive(selectIndex == index);
            Vector3 scale = Vector3.one * (selectIndex == index ? 1f : SCALE_UNSELECTED);
            transform.localScale = isInterpScale ? Vector3.Lerp(transform.localScale, scale, SCALE_INTERP_RATE) : scale;
        }

        /// <summary>Whether dragging the button scrolls the list; no drag starts on a button here.</summary>
        public void SetScrollEnable(bool isEnable)
        {
        }

        /// <summary>Whether a title too long for the button scrolls along it; a title here shows whole.</summary>
        public void SetMarqueeEnable(bool isEnable)
        {
        }

        private void OnClickButton()
        {
            OnClick.Call();
        }
    }
}
