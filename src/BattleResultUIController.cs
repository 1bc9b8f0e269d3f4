using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Wizard;

/// <summary>
/// The battle result view's controller. It runs the quest part of the result: sets up the quest
/// result (or the special quest result), reports the battle to the server, shows the answer, then
/// plays the point stages one after another, each when the last one's tweens have ended.
/// </summary>
public class BattleResultUIController : MonoBehaviour
{
    public static readonly Color PLUS_START_COLOR = new Color(1f, 0.85f, 0.2f, 1f);
    public static readonly Color MINUS_START_COLOR = new Color(0.3f, 0.6f, 1f, 1f);
    public static readonly Color PLUS_END_COLOR = Color.white;

    // Time a panel takes to slide back in.
    const float SLIDE_IN_DURATION = 0.5f;

    /// <summary>The editor positions of the panels that slide in, by panel name.</summary>
    public Dictionary<string, Vector3> DefaultPosDict { get; } = new Dictionary<string, Vector3>();

    /// <summary>The quest list dialog last opened.</summary>
    public DialogBase _missionDialog;

    [SerializeField]
    QuestBattleResult _questBattleResult;

    [SerializeField]
    QuestSpecialBattleResult _questSpecialBattleResult;

    [SerializeField]
    UIAtlas _questAtlas;

    void Awake()
    {
        if (this._questBattleResult != null)
        {
            this._questBattleResult.Init();
        }
        if (this._questSpecialBattleResult != null)
        {
            this._questSpecialBattleResult.Init();
        }
    }

    IEnumerator Start()
    {
        IBattleResultReporter resultReporter = new QuestFinish();
        QuestBattleResult result = this._questBattleResult;
        QuestSpecialBattleResult specialResult = this._questSpecialBattleResult;
        if (result != null)
        {
            result.ResultSetupEnd(Format.All);
            yield return resultReporter.Report();
            result.GetServerData(resultReporter);
            iTween.MoveTo(result._questPointInfo, iTween.Hash(
                "position", this.DefaultPosDict["QuestPointInfo"],
                "time", SLIDE_IN_DURATION,
                "islocal", true
            ));
            yield return this.PlayStages(result,
                result.SettingAddQuestPointTextAnimation,
                result.AddWinBonusQuestPoint,
                result.SettingAddBounusQuestPointTextAnimation,
                result.SettingAddCommonMissionQuestPointTextAnimation,
                result.SettingAddCharacterMissionQuestPointTextAnimation);
        }
        else
        {
            specialResult.ResultSetupEnd(Format.All);
            specialResult.AttachQuestAtlas(this._questAtlas);
            yield return resultReporter.Report();
            specialResult.GetServerData(resultReporter);
            yield return this.PlayStages(specialResult,
                specialResult.SettingAddQuestPointTextAnimation,
                specialResult.AddWinBonusQuestPoint,
                specialResult.SettingAddBounusQuestPointTextAnimation,
                specialResult.SettingAddCommonMissionQuestPointTextAnimation,
                specialResult.SettingAddCharacterMissionQuestPointTextAnimation);
            yield return specialResult.PlayQuestInfoAnimationCoroutine();
        }
    }

    /// <summary>The quest list button's click.</summary>
    void OnClickQuestListButton()
    {
        GameMgr.GetIns().GetSoundMgr().PlaySe(Se.TYPE.SYS_COMMON_BUTTON);
        if (this._questBattleResult != null)
        {
            this._questBattleResult.CreateQuestList();
        }
        else
        {
            this._questSpecialBattleResult.CreateQuestList();
        }
    }

    /// <summary>Starts each stage once the tweens under the result (the last stage's) have ended.</summary>
    IEnumerator PlayStages(MonoBehaviour result, params Action[] stages)
    {
        foreach (Action stage in stages)
        {
            while (result.GetComponentsInChildren<iTween>().Length > 0 || result.GetComponentsInChildren<UITweener>().Any(tween => tween.enabled))
            {
                yield return null;
            }
            stage();
        }
    }
}
