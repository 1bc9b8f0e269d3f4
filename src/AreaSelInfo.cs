/*
 * Shows the selected chapter's first-clear reward beside the story map. LoadClearPresent starts
 * one asynchronous load of every chapter's reward icons, and GetLoadEnd reports when that load
 * ends. SetClearPresent then shows an icon from that group, and ReleaseClearPresent hands the same
 * path list back. MoveToScreen slides the panel between two local x positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The selected chapter's first-clear reward, shown until the chapter is played.
/// </summary>
public class AreaSelInfo : MonoBehaviour
{
    /// <summary>
    /// These are the panel's local x positions on screen and off to the left.
    /// </summary>
    private const float POS_X_IN = -300f;
    private const float POS_X_OUT = -1300f;

    [SerializeField]
    private GameObject _reward;
    [SerializeField]
    private UITexture _rewardTexture;
    [SerializeField]
    private UILabel _rewardLabel;

    private List<string> _resourcePathList = new List<string>();
    private bool _isLoading;

    public void LoadClearPresent(List<AreaSelectUI.ChapterData> chapterDataList)
    {
        _isLoading = true;
        // Chapters with a null Reward are skipped, and an icon path shared by several rewards is
        // kept once, so the group holds each icon a single time.
        _resourcePathList = chapterDataList.Where(chapter => chapter.Reward != null).SelectMany(chapter => chapter.Reward).Select(IconPath).Distinct().ToList();
        Cute.Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(_resourcePathList, () => _isLoading = false);
    }

    public bool GetLoadEnd()
    {
        return !_isLoading;
    }

    public void SetClearPresent(AreaSelectUI.ChapterData chapterData)
    {
        // The reward is hidden when there is none or the chapter has been played, and only the
        // first reward shows; its label is the Reward_<type> text followed by " x" and the count,
        // as in "x3".
        bool isShow = chapterData.Reward != null && chapterData.Reward.Length > 0 && !chapterData.IsPlayedChapter;
        _reward.SetActive(isShow);
        if (isShow)
        {
            StoryInfoData.StoryReward reward = chapterData.Reward[0];
            _rewardTexture.mainTexture = Cute.Toolbox.ResourcesManager.LoadObject<Texture>(IconPath(reward));
            _rewardLabel.text = SystemText.Get("Reward_" + reward.reward_type) + " x" + reward.reward_num;
        }
    }

    public void MoveToScreen(bool isIn, bool isImmediate)
    {
        // The running tween is stopped first so a slide still in progress does not fight the new
        // one, and isImmediate makes the move take zero time.
        iTween.Stop(gameObject);
        iTween.MoveTo(gameObject, iTween.Hash("x", isIn ? POS_X_IN : POS_X_OUT, "islocal", true, "time", isImmediate ? 0f : 0.5f));
    }

    public void ReleaseClearPresent()
    {
        Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_resourcePathList);
        _resourcePathList.Clear();
    }

    private static string IconPath(StoryInfoData.StoryReward reward)
    {
        return Cute.Toolbox.ResourcesManager.GetAssetTypePath(reward.reward_type + "_" + reward.reward_id, Cute.ResourcesManager.AssetLoadPathType.ItemIcon);
    }
}
