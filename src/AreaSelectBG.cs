/*
 * Holds the story map's art, its effect layer and the scroll view that drags it. LoadBG keeps the
 * section and loads its base art synchronously, so GetLoadEnd is always true; SetupEnd then shows
 * the root that Init hid. OnChangeSelectChapter records the chosen chapter and its extra timing
 * data. UpdateBGDrag keeps the dragged root inside a square around the origin.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The story select's map: its art under a root that moves onto the selected chapter or is dragged.
/// </summary>
[Serializable]
public class AreaSelectBG
{
    /// <summary>
    /// DRAG_LIMIT is half the side of that square, in local units, on both x and y.
    /// </summary>
    private const float DRAG_LIMIT = 1200f;
    private const float CLEAR_EFFECT_SEC = 1f;

    [SerializeField]
    private GameObject _bgRoot;
    [SerializeField]
    private UITexture _bgTexture;
    [SerializeField]
    private GameObject _bgEffect;
    [SerializeField]
    private UIScrollView _dragView;

    private StorySectionData _section;

    public int BeforeChapterId { get; private set; }

    public StorySectionData.ChapterExtraData ChapterExtraData { get; private set; }

    public StorySectionData.ChapterExtraData TransitionChapterExtraData { get; private set; }

    public void Init(AreaSelectUI areaSelectUI)
    {
        _bgRoot.SetActive(false);
        ChapterExtraData = null;
        TransitionChapterExtraData = null;
    }

    public void LoadBG(StorySectionData section)
    {
        _section = section;
        SetExtraTexture(0);
    }

    /// <summary>The map art loads at once, in LoadBG.</summary>
    public bool GetLoadEnd()
    {
        return true;
    }

    /// <summary>The section's map art (chapterId 0) or a chapter's.</summary>
    public void SetExtraTexture(int chapterId)
    {
        // Chapter 0 names the art by the section id alone; otherwise, for example, section 2 and
        // chapter 5 give "2_5". LoadBG must have set _section first.
        string name = chapterId == 0 ? _section.Id.ToString() : _section.Id + "_" + chapterId;
        _bgTexture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(
            Cute.Toolbox.ResourcesManager.GetAssetTypePath(name, Cute.ResourcesManager.AssetLoadPathType.StoryMap));
    }

    public void SetActiveBGEffect(bool isActive)
    {
        _bgEffect.SetActive(isActive);
    }

    public void SetupEnd()
    {
        _bgRoot.SetActive(true);
    }

    public GameObject GetBGRoot()
    {
        return _bgRoot;
    }

    public void OnChangeSelectChapter(AreaSelectUI.ChapterData chapterData, bool isFirstClear)
    {
        BeforeChapterId = chapterData.ChapterID;
        // This is null when no section is loaded or the section has no extra data for the chapter.
        ChapterExtraData = _section == null ? null : _section.ChapterExtraDatas.Find(extra => extra.ChapterId == chapterData.ChapterID);
        // This holds the same data as ChapterExtraData on a first clear and null otherwise, so it
        // tells a first-clear change apart from an ordinary one.
        TransitionChapterExtraData = isFirstClear ? ChapterExtraData : null;
    }

    /// <summary>
    /// This coroutine plays the clear buff on the effect layer for CLEAR_EFFECT_SEC of scaled time
    /// and then stops it, so a caller that yields on it waits that long.
    /// </summary>
    public IEnumerator SetClearEffect()
    {
        var effectMgr = GameMgr.GetIns().GetEffectMgr();
        effectMgr.StartBuff(EffectMgr.EffectType.CMN_MAP_CLEAR_1, _bgEffect);
        yield return new WaitForSeconds(CLEAR_EFFECT_SEC);
        effectMgr.StopBuff(EffectMgr.EffectType.CMN_MAP_CLEAR_1, _bgEffect);
    }

    public bool IsBGDragEnable()
    {
        return _dragView.enabled;
    }

    public void SetBGDragEnable(bool isEnable)
    {
        _dragView.enabled = isEnable;
    }

    public void UpdateBGDrag()
    {
        Vector3 position = _bgRoot.transform.localPosition;
        // Each axis is clamped separately; for example, a drag to x 1500, y -300 is put back at x
        // 1200, y -300, and z is untouched.
        _bgRoot.transform.localPosition = new Vector3(Mathf.Clamp(position.x, -DRAG_LIMIT, DRAG_LIMIT), Mathf.Clamp(position.y, -DRAG_LIMIT, DRAG_LIMIT), position.z);
    }

    public void UnLoadBG()
    {
        _bgTexture.mainTexture = null;
    }

    public void Term()
    {
        // Any tween still moving the root is stopped before the section is dropped.
        iTween.Stop(_bgRoot);
        _section = null;
    }
}
