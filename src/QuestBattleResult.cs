/*
 * Drives the quest point part of a quest battle result screen by counting this battle's points
 * into a level gauge in five phases: base points, win bonus, total bonus, common mission points
 * and character mission points. Each public Setting/Add method starts an iTween value tween, and
 * iTween reaches the private Start/Update/Complete callbacks on this GameObject by their string
 * names. Every Update callback rebuilds the shown total from QuestFinish.data by subtracting the
 * phases not yet counted, so the phases must run in that order for the gauge to rise without
 * jumps. _questLvPrev carries the level between phases, so a level-up effect fires whenever a
 * threshold is crossed.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Wizard;
using static Wizard.Data;
public class QuestBattleResult : MonoBehaviour
{
    /// <summary>
    /// Shared result controller: this class writes its panel's default position and the mission
    /// dialog into it.
    /// </summary>
    [SerializeField]
    BattleResultUIController _battleResultNewControl;

    #region クエスト情報ゲージ

    [HeaderAttribute("クエスト情報")]
    [SerializeField]
    public GameObject _questPointInfo;

    [SerializeField]
    UIGauge _questPointGaugeBar;

    [SerializeField]
    public ParticleSystem QuestPointGaugeEffect;

    [SerializeField]
    UILabel _questPointLabel;

    [SerializeField]
    public UILabel _questPointAddLabel;

    [SerializeField]
    public UILabel _questBonusPointAddLabel;

    [SerializeField]
    public UILabel _questBonusTitleLabel;

    [SerializeField]
    public UILabel _questBonusInfoLabel;

    [SerializeField]
    public UILabel _questPointRestLabel;

    [SerializeField]
    public List<UILabel> _questClearMissionTitleLabelList;

    [SerializeField]
    public List<UILabel> _questClearMissionPointLabelList;

    // クリアミッションリストでの各項目のディゾルブにかかる時間
    const float QUEST_RESULT_LABEL_DURATION = 0.5f;

    // クリアミッションリストでの各項目の開始を遅らせる時間
    const float QUEST_RESULT_LABEL_DELAY = 0.1f;

    // クリアミッションリストでの各項目のスライドをする距離
    const float QUEST_RESULT_LABEL_MOVE_DISTANCE = 50f;
    #endregion

    [SerializeField]
    QuestAllConfirmDialog _questAllConfirmDialogOriginal;

    [SerializeField]
    GameObject _winBonusRoot;
    [SerializeField]
    UILabel _winBonusLabel;
    [SerializeField]
    UILabel _winBonusTitleLabel;
    [SerializeField]
    UILabel _winBonusPointLabel;

    /// <summary>
    /// Quest level last drawn by the gauge. The first SetQuestPoint(0, false) sets it without any
    /// effect, and every later update compares against it, so a level-up effect plays only when the
    /// level rises above it.
    /// </summary>
    private int _questLvPrev;

    //--------------------------------------------
    // Public Method
    //--------------------------------------------

    /// <summary>
    /// Start前に呼ばれる
    /// </summary>
    public void Init()
    {
        // Records the panel's layout position under the key that ResultSetupEnd reads back, so
        // Init must run first.
        this._battleResultNewControl.DefaultPosDict["QuestPointInfo"] = this._questPointInfo.transform.localPosition;
    }

    public void ResultSetupEnd(Format format)
    {
        // Activates the panel but places it 2000 units left of its recorded position, keeping it
        // out of view.
        this._questPointInfo.transform.localPosition = this._battleResultNewControl.DefaultPosDict["QuestPointInfo"] + Vector3.left * 2000f;
        this._questPointInfo.gameObject.SetActive(true);

        // Every add and bonus label starts invisible. Each animation phase makes its own labels
        // visible when it begins.
        this._questPointAddLabel.alpha = 0f;
        this._questBonusPointAddLabel.alpha = 0f;
        this._questBonusTitleLabel.alpha = 0f;
        this._questBonusInfoLabel.alpha = 0f;
        for (int i = 0; i < this._questClearMissionTitleLabelList.Count; i++)
        {
            this._questClearMissionTitleLabelList[i].alpha = 0f;
        }
        for (int i = 0; i < this._questClearMissionPointLabelList.Count; i++)
        {
            this._questClearMissionPointLabelList[i].alpha = 0f;
        }

        this._winBonusTitleLabel.alpha = 0f;
        this._winBonusPointLabel.alpha = 0f;
    }

    public void GetServerData(IBattleResultReporter resultReporter)
    {
        // Draws the starting state, the total before any of this battle's points, with the level
        // check off. This only seeds _questLvPrev and plays no level-up effect.
        this.SetQuestPoint(0, false);

        QuestFinishDetail questFinishData = QuestFinish.data;
        if (questFinishData.WinBonusPointStatus == QuestFinishDetail.WinBonusStatus.AlreadyAchieved || questFinishData.WinCountForWinBonusPoint == 0)
        { // 既に受取済か、勝利回数条件が設定されていない場合は表示しない
            this._winBonusRoot.SetActive(false);
            return;
        }
        this._winBonusRoot.SetActive(true);
        // Achieving shows how many wins remain: needing 5 wins with 3 so far formats the text with
        // 2.
        if (questFinishData.WinBonusPointStatus == QuestFinishDetail.WinBonusStatus.Achieving)
        {
            this._winBonusLabel.text = string.Format(SystemText.Get("Quest_0039"), questFinishData.WinCountForWinBonusPoint - questFinishData.WinCount);
        }
        else if (questFinishData.WinBonusPointStatus == QuestFinishDetail.WinBonusStatus.NowAchieved)
        {
            this._winBonusLabel.text = SystemText.Get("Quest_0041");
        }
    }

    public void CreateQuestList()
    {
        // Builds a medium dialog with only a close button, holding a fresh copy of the confirm
        // dialog prefab, and hands it to the controller as _missionDialog.
        DialogBase dialog = UIManager.GetInstance().CreateDialogClose(false);
        dialog.SetSize(DialogBase.Size.M);
        dialog.SetTitleLabel(SystemText.Get("Quest_0005"));
        dialog.SetButtonLayout(DialogBase.ButtonLayout.CloseBtn);
        QuestAllConfirmDialog questAllConfirmDialog = Instantiate(this._questAllConfirmDialogOriginal);
        questAllConfirmDialog.CreateQuestAllConfirmDialog();
        dialog.SetObj(questAllConfirmDialog.gameObject);
        this._battleResultNewControl._missionDialog = dialog;
    }

    /// <summary>
    /// クエストポイント加算アニメーション付加
    /// </summary>
    public void SettingAddQuestPointTextAnimation()
    {
        // Counts from 0 up to AddPoint over 0.5 s after a 0.5 s delay. UpdateQuestPoint receives
        // each step and redraws the gauge with level checks on. StartAddQuestPoint switches the
        // gauge particles on and CompleteQuestPoint switches them off. The callbacks are looked up
        // by name, so renaming one breaks the tween without a compile error.
        QuestFinishDetail questFinishData = QuestFinish.data;
        // ポイントのアニメーション
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0,
            "to", questFinishData.AddPoint,
            "time", QUEST_RESULT_LABEL_DURATION,
            "delay", QUEST_RESULT_LABEL_DURATION,
            "onstart", "StartAddQuestPoint",
            "onupdate", "UpdateQuestPoint",
            "oncomplete", "CompleteQuestPoint",
            "easetype", iTween.EaseType.easeOutQuad
        ));


        // +XXXのアニメーション
        bool isPlus = (questFinishData.AddPoint >= 0);
        // Zero and positive values get a '+'; negative values already carry '-'. So 30 shows '+30'
        // and -10 shows '-10', and the color follows the same sign.
        this._questPointAddLabel.text = (string.Format("{0}{1}", isPlus ? "+" : string.Empty, questFinishData.AddPoint));
        this._questPointAddLabel.color = isPlus ? BattleResultUIController.PLUS_START_COLOR : BattleResultUIController.MINUS_START_COLOR;
        // The label fades in over 0.3 s while rising from 10 units below its place; MoveFrom
        // animates from the given position back to the current one.
        TweenAlpha.Begin(this._questPointAddLabel.gameObject, 0.3f, 1f);
        iTween.MoveFrom(this._questPointAddLabel.gameObject, iTween.Hash(
            "y", this._questPointAddLabel.transform.localPosition.y - 10f,
            "time", 0.3f,
            "islocal", true,
            "easetype", iTween.EaseType.easeOutExpo
        ));
    }

    /// <summary>
    /// 勝利ボーナスポイント加算アニメーション付加
    /// </summary>
    public void AddWinBonusQuestPoint()
    {
        // Second phase: counts WinBonusPoint into the gauge through UpdateWinBonusQuestPoint,
        // which treats AddPoint as already counted.
        QuestFinishDetail questFinishData = QuestFinish.data;
        // アニメーションキック
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0,
            "to", questFinishData.WinBonusPoint,
            "time", QUEST_RESULT_LABEL_DURATION,
            "delay", QUEST_RESULT_LABEL_DURATION,
            "onstart", "StartAddQuestPoint",
            "onupdate", "UpdateWinBonusQuestPoint",
            "oncomplete", "CompleteWinBonusQuestPoint",
            "easetype", iTween.EaseType.easeOutQuad
        ));

        // Set to the full bonus here; each tween step then rewrites it as the part still to be
        // added.
        this._winBonusPointLabel.text = "+" + questFinishData.WinBonusPoint;
        this._winBonusPointLabel.color = BattleResultUIController.PLUS_END_COLOR;

        // The title appears at once and slides 50 units in from the left during the 0.5 s that the
        // counter waits.
        this._winBonusTitleLabel.alpha = 1f;
        iTween.MoveFrom(this._winBonusTitleLabel.gameObject, iTween.Hash(
            "x", this._winBonusTitleLabel.transform.localPosition.x - QUEST_RESULT_LABEL_MOVE_DISTANCE,
            "time", QUEST_RESULT_LABEL_DURATION,
            "islocal", true,
            "easetype", iTween.EaseType.easeOutExpo
        ));
    }

    /// <summary>
    /// クエスト合計ボーナスポイント加算アニメーション付加
    /// </summary>
    public void SettingAddBounusQuestPointTextAnimation()
    {
        // Third phase: the counter target is GetTotalBonusPoint, and SetBonusQuestPoint treats
        // base and win bonus points as already counted.
        QuestFinishDetail questFinishData = QuestFinish.data;
        // アニメーションキック
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0,
            "to", questFinishData.GetTotalBonusPoint(),
            "time", QUEST_RESULT_LABEL_DURATION,
            "delay", QUEST_RESULT_LABEL_DURATION,
            "onstart", "StartAddQuestPoint",
            "onupdate", "UpdateBonusQuestPoint",
            "oncomplete", "CompleteBonusQuestPoint",
            "easetype", iTween.EaseType.easeOutQuad
        ));

        // The sign is taken from the total and the color is fixed to PLUS_END_COLOR. The tween
        // steps then rewrite the text as '+' followed by the remaining amount.
        this._questBonusPointAddLabel.text = (string.Format("{0}{1}", questFinishData.GetTotalBonusPoint() >= 0 ? "+" : string.Empty, questFinishData.GetTotalBonusPoint()));
        this._questBonusPointAddLabel.color = BattleResultUIController.PLUS_END_COLOR;

        this._questBonusTitleLabel.alpha = 1f;
        iTween.MoveFrom(this._questBonusTitleLabel.gameObject, iTween.Hash(
            "x", this._questBonusTitleLabel.transform.localPosition.x - QUEST_RESULT_LABEL_MOVE_DISTANCE,
            "time", QUEST_RESULT_LABEL_DURATION,
            "islocal", true,
            "easetype", iTween.EaseType.easeOutExpo
        ));
        // The info label follows the title 0.1 s later, both fading and sliding, so the two arrive
        // one after the other.
        TweenAlpha.Begin(this._questBonusInfoLabel.gameObject, 0.3f, 1f).delay = QUEST_RESULT_LABEL_DELAY;
        iTween.MoveFrom(this._questBonusInfoLabel.gameObject, iTween.Hash(
            "x", this._questBonusInfoLabel.transform.localPosition.x - QUEST_RESULT_LABEL_MOVE_DISTANCE,
            "time", QUEST_RESULT_LABEL_DURATION,
            "delay", QUEST_RESULT_LABEL_DELAY,
            "islocal", true,
            "easetype", iTween.EaseType.easeOutExpo
        ));
    }

    /// <summary>
    /// クエスト共通ミッションボ
    /// ーナスポイント加算アニメーション付加
    /// </summary>
    public void SettingAddCommonMissionQuestPointTextAnimation()
    {
        // Fourth phase. When character missions follow, the completion callback also fades out the
        // mission labels, because the character phase writes into the same label slots. When none
        // follow, the labels stay on screen.
        int totalCommonMissionClearPoint = QuestFinish.data.GetTotalCommonMissionClearPoint();

        // アニメーションキック
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0,
            "to", totalCommonMissionClearPoint,
            "time", QUEST_RESULT_LABEL_DURATION,
            "delay", QUEST_RESULT_LABEL_DURATION,
            "onstart", "StartAddQuestPoint",
            "onupdate", "UpdateCommonMissionQuestPoint",
            "oncomplete", QuestFinish.data.CharacterMissionClearInfoList.Count > 0 ? "CompleteCommonMissionQuestPointDisappearLabel" : "CompleteCommonMissionQuestPoint",
            "easetype", iTween.EaseType.easeOutQuad
        ));

        // Mission i fills title and point label slot i, so both label lists need at least as many
        // entries as there are common missions. An empty mission list leaves every slot at the
        // alpha 0 set in ResultSetupEnd.
        List<QuestFinishDetail.MissionClearInfo> commonMissionList = QuestFinish.data.CommonMissionClearInfoList;
        for (int index = 0; index < commonMissionList.Count; index++)
        {
            this._questClearMissionTitleLabelList[index].text = commonMissionList[index].MissionText;
            this._questClearMissionPointLabelList[index].text = "+" + commonMissionList[index].MissionPoint.ToString();

            this._questClearMissionTitleLabelList[index].alpha = 1f;
            iTween.MoveFrom(this._questClearMissionTitleLabelList[index].gameObject, iTween.Hash(
                "x", this._questClearMissionTitleLabelList[index].transform.localPosition.x - QUEST_RESULT_LABEL_MOVE_DISTANCE,
                "time", QUEST_RESULT_LABEL_DURATION,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutExpo
            ));
            this._questClearMissionPointLabelList[index].alpha = 1f;
            iTween.MoveFrom(this._questClearMissionPointLabelList[index].gameObject, iTween.Hash(
                "x", this._questClearMissionPointLabelList[index].transform.localPosition.x - QUEST_RESULT_LABEL_MOVE_DISTANCE,
                "time", QUEST_RESULT_LABEL_DURATION,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutExpo
            ));
        }
    }

    /// <summary>
    /// クエストキャラクターミッションボーナスポイント加算アニメーション付加
    /// </summary>
    public void SettingAddCharacterMissionQuestPointTextAnimation()
    {
        // Last phase: counts the character mission total, after which CurrentPoint is fully shown.
        int totalCharacterMissionClearPoint = QuestFinish.data.GetTotalCharacterMissionClearPoint();

        // アニメーションキック
        iTween.ValueTo(this.gameObject, iTween.Hash(
            "from", 0,
            "to", totalCharacterMissionClearPoint,
            "time", QUEST_RESULT_LABEL_DURATION,
            "delay", QUEST_RESULT_LABEL_DURATION,
            "onstart", "StartAddQuestPoint",
            "onupdate", "UpdateCharacterMissionQuestPoint",
            "oncomplete", "CompleteCharacterMissionQuestPoint",
            "easetype", iTween.EaseType.easeOutQuad
        ));

        // Reuses the slots cleared by the common mission phase, starting again at slot 0, so the
        // label lists must also cover the character mission count.
        List<QuestFinishDetail.MissionClearInfo> characterMissionList = QuestFinish.data.CharacterMissionClearInfoList;
        for (int index = 0; index < characterMissionList.Count; index++)
        {
            this._questClearMissionTitleLabelList[index].text = characterMissionList[index].MissionText;
            this._questClearMissionPointLabelList[index].text = "+" + characterMissionList[index].MissionPoint.ToString();

            this._questClearMissionTitleLabelList[index].alpha = 1f;
            iTween.MoveFrom(this._questClearMissionTitleLabelList[index].gameObject, iTween.Hash(
                "x", this._questClearMissionTitleLabelList[index].transform.localPosition.x - QUEST_RESULT_LABEL_MOVE_DISTANCE,
                "time", QUEST_RESULT_LABEL_DURATION,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutExpo
            ));
            this._questClearMissionPointLabelList[index].alpha = 1f;
            iTween.MoveFrom(this._questClearMissionPointLabelList[index].gameObject, iTween.Hash(
                "x", this._questClearMissionPointLabelList[index].transform.localPosition.x - QUEST_RESULT_LABEL_MOVE_DISTANCE,
                "time", QUEST_RESULT_LABEL_DURATION,
                "islocal", true,
                "easetype", iTween.EaseType.easeOutExpo
            ));
        }
    }
    //--------------------------------------------
    // Private Method
    //--------------------------------------------

    /// <summary>
    /// クエストポイント演出開始
    /// </summary>
    void StartAddQuestPoint()
    {
        // Runs at the start of every phase's tween; each phase's completion callback stops the
        // particles again.
        this.QuestPointGaugeEffect.gameObject.SetActive(true);
        this.QuestPointGaugeEffect.Play();
    }

    /// <summary>
    /// クエストポイント表示
    /// </summary>
    void SetQuestPoint(int diffPoint, bool isLvUpCheck)
    {
        // Outside quest battles the gauge is left untouched, and QuestFinish.data is not read.
        if (GameMgr.GetIns().GetDataMgr().m_BattleType != DataMgr.BattleType.Quest)
        {
            return;
        }
        QuestFinishDetail questFinishData = QuestFinish.data;
        // Rebuilds the total as it stood before this battle, then adds the part of AddPoint
        // counted so far. Example: CurrentPoint 500, AddPoint 30, WinBonusPoint 20, bonus 10,
        // mission totals 0 and 0, and diffPoint 12 give 500-30-20-10+12 = 452. Each later Set
        // method subtracts one term fewer, so the total continues from where the previous phase
        // ended.
        int initialCurrentPoint = questFinishData.CurrentPoint - questFinishData.AddPoint - questFinishData.WinBonusPoint - questFinishData.GetTotalBonusPoint() - questFinishData.GetTotalCommonMissionClearPoint() - questFinishData.GetTotalCharacterMissionClearPoint() + diffPoint;
        int questLv = GetQuestLv(initialCurrentPoint);
        int questPointNow = GetQuestPointNow(initialCurrentPoint);
        // NecessaryPointList[questLv - 1] is the size of the current level, so the list must not
        // be empty, because GetQuestLv would then return 0. Rest is clamped at 0 at the top level,
        // where points can exceed the last step.
        int restPoint = Mathf.Max(0, questFinishData.NecessaryPointList[questLv - 1] - questPointNow);

        this._questPointLabel.text = initialCurrentPoint.ToString();
        // Shows the part of AddPoint not yet counted: AddPoint 30 with diffPoint 12 shows '+18'.
        // The sign prefix depends on AddPoint, not on the remainder.
        this._questPointAddLabel.text = string.Format("{0}{1}", questFinishData.AddPoint >= 0 ? "+" : string.Empty, questFinishData.AddPoint - diffPoint);
        this._questPointRestLabel.text = restPoint.ToString();
        // Fill ratio within the current level, capped at 1. A level needing 0 points shows full
        // instead of dividing by zero; 150 of 200 gives 0.75.
        this._questPointGaugeBar.Value = questFinishData.NecessaryPointList[questLv - 1] > 0f ? Mathf.Min((float)questPointNow / (float)questFinishData.NecessaryPointList[questLv - 1], 1.0f) : 1.0f;
        // A rise in level plays the level-up sound and gauge effect once and stores the new level,
        // so later steps within the same level do not repeat the effect.
        if (isLvUpCheck && questLv > this._questLvPrev)
        {
            GameMgr gameMgr = GameMgr.GetIns();
            gameMgr.GetSoundMgr().PlaySe(Se.TYPE.SYS_RESULT_LEVELUP);
            gameMgr.GetEffectMgr().Start(EffectMgr.EffectType.CMN_RESULT_GAUGE_1, this._questPointGaugeBar.GetTransformGaugeStartEdge().position, null);
            this._questLvPrev = questLv;
            return;
        }
        // In every other case, including a drop from negative points or the first call with
        // isLvUpCheck false, the current level is simply recorded.
        this._questLvPrev = GetQuestLv(initialCurrentPoint);
    }
    /// <summary>
    /// クエストポイント表示（勝利ボーナス）
    /// </summary>
    void SetWinBonusQuestPoint(int diffPoint)
    {
        if (GameMgr.GetIns().GetDataMgr().m_BattleType != DataMgr.BattleType.Quest)
        {
            return;
        }
        QuestFinishDetail questFinishData = QuestFinish.data;
        // AddPoint is no longer subtracted because the first phase has already counted it in. Here
        // diffPoint runs from 0 to WinBonusPoint.
        int initialCurrentPoint = questFinishData.CurrentPoint - questFinishData.WinBonusPoint - questFinishData.GetTotalBonusPoint() - questFinishData.GetTotalCommonMissionClearPoint() - questFinishData.GetTotalCharacterMissionClearPoint() + diffPoint;
        int questLv = GetQuestLv(initialCurrentPoint);
        int questPointNow = GetQuestPointNow(initialCurrentPoint);
        int nextPoint = questFinishData.NecessaryPointList[questLv - 1];
        int restPoint = Mathf.Max(0, nextPoint - questPointNow);

        this._questPointLabel.text = initialCurrentPoint.ToString();
        // Remaining win bonus: a bonus of 20 with 5 counted shows '+15'.
        this._winBonusPointLabel.text = "+" + (questFinishData.WinBonusPoint - diffPoint);
        this._questPointRestLabel.text = restPoint.ToString();
        this._questPointGaugeBar.Value = nextPoint > 0 ? Mathf.Min((float)questPointNow / (float)nextPoint, 1.0f) : 1.0f;
        // This method has no flag, so level-ups are always checked, against the _questLvPrev left
        // by the previous phase.
        if (questLv > this._questLvPrev)
        {
            GameMgr gameMgr = GameMgr.GetIns();
            gameMgr.GetSoundMgr().PlaySe(Se.TYPE.SYS_RESULT_LEVELUP);
            gameMgr.GetEffectMgr().Start(EffectMgr.EffectType.CMN_RESULT_GAUGE_1, this._questPointGaugeBar.GetTransformGaugeStartEdge().position, null);
            this._questLvPrev = questLv;
            return;
        }
        this._questLvPrev = GetQuestLv(initialCurrentPoint);
        return;
    }
    /// <summary>
    /// クエストポイント表示（ボーナスポイント）
    /// </summary>
    void SetBonusQuestPoint(int diffPoint)
    {
        if (GameMgr.GetIns().GetDataMgr().m_BattleType != DataMgr.BattleType.Quest)
        {
            return;
        }
        QuestFinishDetail questFinishData = QuestFinish.data;
        // Base and win bonus points are now part of the shown total; only the bonus and both
        // mission totals are still held back.
        int initialCurrentPoint = questFinishData.CurrentPoint - questFinishData.GetTotalBonusPoint() - questFinishData.GetTotalCommonMissionClearPoint() - questFinishData.GetTotalCharacterMissionClearPoint() + diffPoint;
        int questLv = GetQuestLv(initialCurrentPoint);
        int questPointNow = GetQuestPointNow(initialCurrentPoint);
        int restPoint = Mathf.Max(0, questFinishData.NecessaryPointList[questLv - 1] - questPointNow);

        this._questPointLabel.text = initialCurrentPoint.ToString();
        this._questBonusPointAddLabel.text = "+" + (questFinishData.GetTotalBonusPoint() - diffPoint);
        this._questPointRestLabel.text = restPoint.ToString();
        this._questPointGaugeBar.Value = questFinishData.NecessaryPointList[questLv - 1] > 0f ? Mathf.Min((float)questPointNow / (float)questFinishData.NecessaryPointList[questLv - 1], 1.0f) : 1.0f;
        if (questLv > this._questLvPrev)
        {
            GameMgr gameMgr = GameMgr.GetIns();
            gameMgr.GetSoundMgr().PlaySe(Se.TYPE.SYS_RESULT_LEVELUP);
            gameMgr.GetEffectMgr().Start(EffectMgr.EffectType.CMN_RESULT_GAUGE_1, this._questPointGaugeBar.GetTransformGaugeStartEdge().position, null);
            this._questLvPrev = questLv;
            return;
        }
        this._questLvPrev = GetQuestLv(initialCurrentPoint);
    }

    /// <summary>
    /// クエストポイント表示（共通ミッションクリアボーナス）
    /// </summary>
    void SetCommonMissionQuestPoint(int diffPoint)
    {
        if (GameMgr.GetIns().GetDataMgr().m_BattleType != DataMgr.BattleType.Quest)
        {
            return;
        }
        QuestFinishDetail questFinishData = QuestFinish.data;
        // Only mission points are held back here. No add label is updated, because the mission
        // labels received fixed text when the phase began.
        int initialCurrentPoint = questFinishData.CurrentPoint - questFinishData.GetTotalCommonMissionClearPoint() - questFinishData.GetTotalCharacterMissionClearPoint() + diffPoint;
        int questLv = GetQuestLv(initialCurrentPoint);
        int questPointNow = GetQuestPointNow(initialCurrentPoint);
        int restPoint = Mathf.Max(0, questFinishData.NecessaryPointList[questLv - 1] - questPointNow);

        this._questPointLabel.text = initialCurrentPoint.ToString();
        this._questPointRestLabel.text = restPoint.ToString();
        this._questPointGaugeBar.Value = questFinishData.NecessaryPointList[questLv - 1] > 0f ? Mathf.Min((float)questPointNow / (float)questFinishData.NecessaryPointList[questLv - 1], 1.0f) : 1.0f;
        if (questLv > this._questLvPrev)
        {
            GameMgr gameMgr = GameMgr.GetIns();
            gameMgr.GetSoundMgr().PlaySe(Se.TYPE.SYS_RESULT_LEVELUP);
            gameMgr.GetEffectMgr().Start(EffectMgr.EffectType.CMN_RESULT_GAUGE_1, this._questPointGaugeBar.GetTransformGaugeStartEdge().position, null);
            this._questLvPrev = questLv;
            return;
        }
        this._questLvPrev = GetQuestLv(initialCurrentPoint);
    }
    /// <summary>
    /// クエストポイント表示（キャラクターミッションクリアボーナス）
    /// </summary>
    void SetCharacterMissionQuestPoint(int diffPoint)
    {
        if (GameMgr.GetIns().GetDataMgr().m_BattleType != DataMgr.BattleType.Quest)
        {
            return;
        }
        QuestFinishDetail questFinishData = QuestFinish.data;
        // Final phase: when diffPoint reaches the character mission total, initialCurrentPoint
        // equals CurrentPoint.
        int initialCurrentPoint = questFinishData.CurrentPoint - questFinishData.GetTotalCharacterMissionClearPoint() + diffPoint;
        int questLv = GetQuestLv(initialCurrentPoint);
        int questPointNow = GetQuestPointNow(initialCurrentPoint);
        int restPoint = Mathf.Max(0, questFinishData.NecessaryPointList[questLv - 1] - questPointNow);

        this._questPointLabel.text = initialCurrentPoint.ToString();
        this._questPointRestLabel.text = restPoint.ToString();
        this._questPointGaugeBar.Value = questFinishData.NecessaryPointList[questLv - 1] > 0f ? Mathf.Min((float)questPointNow / (float)questFinishData.NecessaryPointList[questLv - 1], 1.0f) : 1.0f;
        if (questLv > this._questLvPrev)
        {
            GameMgr gameMgr = GameMgr.GetIns();
            gameMgr.GetSoundMgr().PlaySe(Se.TYPE.SYS_RESULT_LEVELUP);
            gameMgr.GetEffectMgr().Start(EffectMgr.EffectType.CMN_RESULT_GAUGE_1, this._questPointGaugeBar.GetTransformGaugeStartEdge().position, null);
            this._questLvPrev = questLv;
            return;
        }
        this._questLvPrev = GetQuestLv(initialCurrentPoint);
    }


    /// <summary>
    /// クエストポイント増減更新
    /// </summary>
    void UpdateQuestPoint(int num)
    {
        // iTween update target for the first phase. It turns the level check on, unlike the
        // initial draw from GetServerData.
        this.SetQuestPoint(num, true);
    }

    /// <summary>
    /// クエストポイント増減更新（勝利ボーナス）
    /// </summary>
    void UpdateWinBonusQuestPoint(int num)
    {
        this.SetWinBonusQuestPoint(num);
    }

    /// <summary>
    /// クエストポイント増減更新（ボーナス）
    /// </summary>
    void UpdateBonusQuestPoint(int num)
    {
        this.SetBonusQuestPoint(num);
    }
    /// <summary>
    /// クエストポイント増減更新（共通ミッションボーナス）
    /// </summary>
    void UpdateCommonMissionQuestPoint(int num)
    {
        this.SetCommonMissionQuestPoint(num);
    }
    /// <summary>
    /// クエストポイント増減更新（キャラクターミッションボーナス）
    /// </summary>
    void UpdateCharacterMissionQuestPoint(int num)
    {
        this.SetCharacterMissionQuestPoint(num);
    }
    /// <summary>
    /// クエストポイント加算完了
    /// </summary>
    void CompleteQuestPoint()
    {
        // Ends the first phase: stops the particles and fades the add label out over 0.5 s.
        this.QuestPointGaugeEffect.Stop();

        TweenAlpha.Begin(this._questPointAddLabel.gameObject, 0.5f, 0f);
    }
    /// <summary>
    /// クエストポイント加算完了（勝利ボーナス）
    /// </summary>
    void CompleteWinBonusQuestPoint()
    {
        this.QuestPointGaugeEffect.Stop();

        TweenAlpha.Begin(this._winBonusTitleLabel.gameObject, 0.5f, 0f);
        TweenAlpha.Begin(this._winBonusPointLabel.gameObject, 0.5f, 0f);
    }
    /// <summary>
    /// クエストポイント加算完了（ボーナス）
    /// </summary>
    void CompleteBonusQuestPoint()
    {
        this.QuestPointGaugeEffect.Stop();

        TweenAlpha.Begin(this._questBonusTitleLabel.gameObject, 0.5f, 0f);
        TweenAlpha.Begin(this._questBonusPointAddLabel.gameObject, 0.5f, 0f);
    }
    /// <summary>
    /// クエストポイント加算完了（クエスト共通ミッションボーナス）
    /// </summary>
    void CompleteCommonMissionQuestPointDisappearLabel()
    {
        // Chosen instead of CompleteCommonMissionQuestPoint only when character missions exist. It
        // fades exactly the slots the common missions used and leaves any others as they are.
        this.CompleteCommonMissionQuestPoint();

        for (var index = 0; index < QuestFinish.data.CommonMissionClearInfoList.Count; index++)
        {
            TweenAlpha.Begin(this._questClearMissionTitleLabelList[index].gameObject, 0.5f, 0f);
            TweenAlpha.Begin(this._questClearMissionPointLabelList[index].gameObject, 0.5f, 0f);
        }
    }
    /// <summary>
    /// クエストポイント加算完了（共通ミッションボーナス）
    /// </summary>
    void CompleteCommonMissionQuestPoint()
    {
        this.QuestPointGaugeEffect.Stop();
    }
    /// <summary>
    /// クエストポイント加算完了（キャラクターミッションボーナス）
    /// </summary>
    void CompleteCharacterMissionQuestPoint()
    {
        this.QuestPointGaugeEffect.Stop();
    }
    /// <summary>
    /// クエストレベル取得
    /// </summary>
    int GetQuestLv(int initPoint)
    {
        // Counts how many cumulative thresholds initPoint has reached. With NecessaryPointList
        // [100, 200, 300], 250 passes 100 and stops below 300, giving level 2; 700 passes all
        // three, giving 4.
        int lv = 1;
        int sumPoint = 0;
        List<int> necessaryPointList = QuestFinish.data.NecessaryPointList;
        for (int index = 0; index < necessaryPointList.Count; index++)
        {
            sumPoint += necessaryPointList[index];
            if (initPoint < sumPoint)
            {
                break;
            }
            lv++;
        }
        // The 700 case becomes level 3; an empty list returns 0.
        return Mathf.Min(lv, necessaryPointList.Count); // 最大レベルを超える時はクリア後の最大Lvとする
    }
    /// <summary>
    /// クエストポイント取得
    /// </summary>
    int GetQuestPointNow(int initPoint)
    {
        // Subtracts each full level's requirement to leave the points inside the current level.
        // With [100, 200, 300], 250 becomes 150 (level 2 of 200). 700 becomes 400, more than level
        // 3's 300, which the callers show as a full gauge with 0 rest.
        int points = initPoint;
        List<int> necessaryPointList = QuestFinish.data.NecessaryPointList;
        // The last level is never taken off: GetQuestLv stops there, so the points past it stay in it.
        for (int index = 0; index < necessaryPointList.Count - 1; index++)
        {
            if (points < necessaryPointList[index])
            {
                break;
            }
            points -= necessaryPointList[index];
        }
        return points;
    }
}
