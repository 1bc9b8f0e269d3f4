/*
 * The switch button's state and the sprite name follow the flags the caller passes in. An arrow
 * shows only when chapter select is on and its own scroll flag is set. The arrows' alpha and the
 * sprite's turn are set anew on each call, so they animate only as often as they are called.
 */
using System;
using UnityEngine;

namespace Wizard
{
    /// <summary>
    /// The sphere beside the chapter list: switches list and map, shows arrows, turns on scroll.
    /// </summary>
    public class ChapterSelectSphere : MonoBehaviour
    {
        private const float ARROW_BLINK_SPEED = 4f;

        [SerializeField]
        private UIButton _switchButton;
        [SerializeField]
        private UISprite _modeSprite;
        [SerializeField]
        private UIWidget _arrowUp;
        [SerializeField]
        private UIWidget _arrowDown;

        public Action OnClick;

        public bool IsScrollUpEnable { get; set; }

        public bool IsScrollDownEnable { get; set; }

        public void UpdateChapterSelectStatus(bool isChapterSelectEnable, bool isUseSwitch)
        {
            _switchButton.isEnabled = isUseSwitch;
            _modeSprite.spriteName = isChapterSelectEnable ? "sphere_list" : "sphere_map";
        }

        public void OnSelectChapter(bool isChapterSelectEnable)
        {
            _arrowUp.gameObject.SetActive(isChapterSelectEnable && IsScrollUpEnable);
            _arrowDown.gameObject.SetActive(isChapterSelectEnable && IsScrollDownEnable);
        }

        public void UpdateArrowAlpha()
        {
            // Alpha swings between 0.5 and 1: it starts at 1, first reaches 0.5 about 0.79 s
            // later, and a full cycle takes about 1.57 s.
            float alpha = 0.75f + 0.25f * Mathf.Cos(Time.time * ARROW_BLINK_SPEED);
            _arrowUp.alpha = alpha;
            _arrowDown.alpha = alpha;
        }

        /// <summary>Turns the sphere one round over the whole list's scroll.</summary>
        public void UpdateRotationOnScroll(float scrollY, int chapterNum)
        {
            // The sprite makes one full turn per chapterNum offsets of scroll: with 10 chapters,
            // scrolling 5 offsets turns it 180°.
            _modeSprite.transform.localRotation = Quaternion.Euler(0f, 0f, scrollY / (chapterNum * AreaSelectUI.CHAPTERLISTICON_OFFSET_Y) * 360f);
        }

        public void ResetRotationOnScroll()
        {
            _modeSprite.transform.localRotation = Quaternion.identity;
        }

        private void OnClickSphere()
        {
            OnClick.Call();
        }
    }
}
