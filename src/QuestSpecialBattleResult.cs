/*
 * Offers the same public calls as QuestBattleResult for special quest results, but leaves the
 * point-count animations empty and shows points through a small and a large quest info panel
 * instead. GetServerData picks the panel layout from IsSpecialEffect, keeps the gauge panel pushed
 * 2000 units left and fills the win bonus label. PlayQuestInfoAnimationCoroutine then plays the
 * chosen panel's point animation and shows the small panel after the large one finishes.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Wizard;
using static Wizard.Data;
public class QuestSpecialBattleResult : MonoBehaviour
{
    [SerializeField]
    BattleResultUIController _battleResultNewControl;

    #region クエスト情報ゲージ

    [HeaderAttribute("クエスト情報")]
    [SerializeField]
    public GameObject _questPointInfo;

    [SerializeField]
    public ParticleSystem QuestPointGaugeEffect;

    #endregion

    [SerializeField]
    QuestAllConfirmDialog _questAllConfirmDialogOriginal;

    [SerializeField]
    GameObject _winBonusRoot;
    [SerializeField]
    UILabel _winBonusLabel;

    [SerializeField]
    QuestSpecialResult.SmallQuestInfo _smallQuestInfo;
    [SerializeField]
    QuestSpecialResult.LargeQuestInfo _largeQuestInfo;

    /// <summary>
    /// Read fresh from QuestFinish.data on each use, so panel setup and playback agree only while
    /// that data stays the same.
    /// </summary>
    public bool IsDisplayLargeQuestInfo
    {
        get
        {
            return QuestFinish.data.IsSpecialEffect;
        }
    }

    //--------------------------------------------
    // Public Method
    //--------------------------------------------

    /// <summary>
    /// Start前に呼ばれる
    /// </summary>
    public void Init()
    {
    }

    public void ResultSetupEnd(Format format)
    {
    }

    /// <summary>
    /// The panels are set up before the win bonus check, because that check can return early.
    /// </summary>
    public void GetServerData(IBattleResultReporter resultReporter)
    {
        this.InitSmallQuestInfo();
        this.InitLargeQuestInfo();

        QuestFinishDetail questFinishData = QuestFinish.data;
        if (questFinishData.WinBonusPointStatus == QuestFinishDetail.WinBonusStatus.AlreadyAchieved || questFinishData.WinCountForWinBonusPoint == 0)
        { // 既に受取済か、勝利回数条件が設定されていない場合は表示しない
            this._winBonusRoot.SetActive(false);
            return;
        }
        this._winBonusRoot.SetActive(true);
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
    }

    /// <summary>
    /// 勝利ボーナスポイント加算アニメーション付加
    /// </summary>
    public void AddWinBonusQuestPoint()
    {
    }

    /// <summary>
    /// クエスト合計ボーナスポイント加算アニメーション付加
    /// </summary>
    public void SettingAddBounusQuestPointTextAnimation()
    {
    }

    /// <summary>
    /// クエスト共通ミッションボ
    /// ーナスポイント加算アニメーション付加
    /// </summary>
    public void SettingAddCommonMissionQuestPointTextAnimation()
    {
    }

    /// <summary>
    /// クエストキャラクターミッションボーナスポイント加算アニメーション付加
    /// </summary>
    public void SettingAddCharacterMissionQuestPointTextAnimation()
    {
    }

    public void AttachQuestAtlas(UIAtlas questAtlas)
    {
        var spriteList = new List<UISprite>();
        // Passing true also collects sprites on inactive objects, so the panel that is currently
        // hidden gets the atlas too.
        spriteList.AddRange(this._smallQuestInfo.transform.GetComponentsInChildren<UISprite>(true));
        spriteList.AddRange(this._largeQuestInfo.transform.GetComponentsInChildren<UISprite>(true));

        foreach (var sprite in spriteList)
        {
            // Only sprites whose name exists in questAtlas are switched; all others keep their
            // atlas. The name search scans the whole atlas list for each sprite.
            if (questAtlas.spriteList.Any(s => s.name == sprite.spriteName))
            {
                sprite.atlas = questAtlas;
            }
        }
    }

    public IEnumerator PlayQuestInfoAnimationCoroutine()
    {
        if (this.IsDisplayLargeQuestInfo)
        {
            // The small panel was hidden in InitSmallQuestInfo and prepared with
            // SetInfoAfterAddingPoint, so it appears here without a count of its own.
            yield return this._largeQuestInfo.PlayPointAnimationCoroutine();
            this._smallQuestInfo.gameObject.SetActive(true);
        }
        else
        {
            yield return this._smallQuestInfo.PlayPointAnimationCoroutine();
        }
    }

    private void InitSmallQuestInfo()
    {
        // With the large panel in use, the small one is hidden and prepared with
        // SetInfoAfterAddingPoint. Otherwise it is shown with SetInfoBeforeAddingPoint and runs
        // the count itself.
        if (this.IsDisplayLargeQuestInfo)
        {
            this._smallQuestInfo.gameObject.SetActive(false);
            this._smallQuestInfo.SetInfoAfterAddingPoint();
        }
        else
        {
            this._smallQuestInfo.gameObject.SetActive(true);
            this._smallQuestInfo.SetInfoBeforeAddingPoint();
        }

        // 従来の右側で演出する予定の部分を見えないように退避する
        this._battleResultNewControl.DefaultPosDict["QuestPointInfo"] = this._questPointInfo.transform.localPosition;
        // The offset is taken from the position just stored, matching the entry
        // QuestBattleResult.Init records.
        this._questPointInfo.transform.localPosition = this._battleResultNewControl.DefaultPosDict["QuestPointInfo"] + Vector3.left * 2000f;
    }

    private void InitLargeQuestInfo()
    {
        this._largeQuestInfo.gameObject.SetActive(this.IsDisplayLargeQuestInfo);
    }
}
