/*
 * Builds one map icon per chapter by copying a hidden original, and moves a single highlight
 * sprite onto the selected icon. SetupMapIcon destroys the previous copies first, so it can be
 * called again for a new chapter list. Icon indexes follow that list's order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The chapters' icons on the map and the effect on the selected one.
/// </summary>
[Serializable]
public class AreaSelectMapIcon
{
    [SerializeField]
    private GameObject _iconOriginal;
    [SerializeField]
    private UISprite _effect;

    private readonly List<GameObject> _icons = new List<GameObject>();

    public void Init()
    {
        // The original serves only as a template, and copies of an inactive object start inactive
        // too, until SetActive decides.
        _iconOriginal.SetActive(false);
        _effect.gameObject.SetActive(false);
    }

    public void SetupMapIcon(List<AreaSelectUI.ChapterData> chapterDataList)
    {
        Term();
        for (int i = 0; i < chapterDataList.Count; i++)
        {
            GameObject icon = UnityEngine.Object.Instantiate(_iconOriginal, _iconOriginal.transform.parent);
            // Icon names use two digits; for example, index 3 gives "mapicon_03".
            icon.name = "mapicon_" + i.ToString("00");
            icon.transform.localPosition = chapterDataList[i].MapIconPos;
            // An icon shows only for an open chapter whose icon is marked visible.
            icon.SetActive(chapterDataList[i].IsOpen && chapterDataList[i].IsVisibleMapIcon);
            _icons.Add(icon);
        }
    }

    public void Term()
    {
        foreach (GameObject icon in _icons)
        {
            UnityEngine.Object.Destroy(icon);
        }
        _icons.Clear();
    }

    /// <summary>The icon's position on the map (isLocal) or on the screen.</summary>
    public Vector3 GetMapIconPos(int index, bool isLocal)
    {
        return isLocal ? _icons[index].transform.localPosition : _icons[index].transform.position;
    }

    public void SetActiveMapIcon(int index, bool isActive)
    {
        _icons[index].SetActive(isActive);
    }

    public void StartMapIconEffect(AreaSelectUI.ChapterClearStatus clearStatus, int index)
    {
        // NotCleared shows the "new" sprite, and any other status shows the "played" one; the
        // sprite is then moved onto the icon's local position.
        _effect.spriteName = clearStatus == AreaSelectUI.ChapterClearStatus.NotCleared ? "mapicon_new" : "mapicon_played";
        _effect.gameObject.SetActive(true);
        UpdateMapIconEffectPos(index);
    }

    public void StopMapIconEffect()
    {
        _effect.gameObject.SetActive(false);
    }

    public void UpdateMapIconEffectPos(int index)
    {
        _effect.transform.localPosition = GetMapIconPos(index, true);
    }
}
