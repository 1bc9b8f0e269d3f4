/*
 * Loads and plays the selected chapter's map effect. LoadEffect loads every distinct chapter
 * effect as one asynchronous group, and GetLoadEnd reports when it ends. PlayEffect makes an
 * instance under the parent given to Init, and StopEffect destroys it. GetPlayingEffect tells
 * which path is playing, and is empty when none is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The selected chapter's own effect on the map; one plays at a time.
/// </summary>
[Serializable]
public class AreaSelectChapterEffect
{
    private Transform _parent;
    private List<string> _resourcePathList = new List<string>();
    private bool _isLoading;
    private GameObject _effect;
    /// <summary>
    /// An empty string, not null, stands for no effect, and PlayEffect turns a null path into empty
    /// as well.
    /// </summary>
    private string _playingEffectPath = "";

    public void Init(AreaSelectUI areaSelectUI, Transform parent)
    {
        _parent = parent;
    }

    public void LoadEffect(List<AreaSelectUI.ChapterData> chapterDataList)
    {
        _isLoading = true;
        // Null and empty paths are dropped and duplicates kept once before each is turned into an
        // Effect2D asset path.
        _resourcePathList = chapterDataList.Select(chapter => chapter.ChapterEffectPath).Where(path => !string.IsNullOrEmpty(path)).Distinct()
            .Select(path => Cute.Toolbox.ResourcesManager.GetAssetTypePath(path, Cute.ResourcesManager.AssetLoadPathType.Effect2D, false)).ToList();
        Cute.Toolbox.ResourcesManager.StartCoroutine_LoadAssetGroupAsync(_resourcePathList, () => _isLoading = false);
    }

    public bool GetLoadEnd()
    {
        return !_isLoading;
    }

    public string GetPlayingEffect()
    {
        return _playingEffectPath;
    }

    /// <summary>Plays a chapter's effect at the position; an empty path plays none.</summary>
    public void PlayEffect(string effectPath, Vector3 position)
    {
        _playingEffectPath = effectPath ?? "";
        if (_playingEffectPath == "")
        {
            return;
        }
        // Only the newest instance is kept in _effect, so calling StopEffect before PlayEffect
        // keeps one effect at a time.
        _effect = Wizard.EffectUtility.CreateEffect2D(new Wizard.Effect2dCreateParam { Parent = _parent.gameObject, EffectName = effectPath });
        _effect.transform.localPosition = position;
        _effect.SetActive(true);
    }

    public void StopEffect()
    {
        if (_effect != null)
        {
            UnityEngine.Object.Destroy(_effect);
        }
        _playingEffectPath = "";
    }

    public void UnLoadEffect()
    {
        Cute.Toolbox.ResourcesManager.RemoveAssetGroup(_resourcePathList);
        _resourcePathList.Clear();
    }

    public void Term()
    {
        StopEffect();
        _parent = null;
    }
}
