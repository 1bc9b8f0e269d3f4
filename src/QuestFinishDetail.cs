using System.Collections.Generic;
using System.Linq;
using LitJson;

/// <summary>
/// What the server answered when a quest battle finished: the quest's points after the battle,
/// each amount the battle added to them, the points each quest level needs, and the win bonus.
/// </summary>
public class QuestFinishDetail
{
    public enum WinBonusStatus
    {
        Achieving,
        NowAchieved,
        AlreadyAchieved,
    }

    public class MissionClearInfo
    {
        public string MissionText { get; private set; }

        public int MissionPoint { get; private set; }

        public MissionClearInfo(JsonData data)
        {
            this.MissionText = (string)data["mission_text"];
            this.MissionPoint = (int)data["mission_point"];
        }
    }

    /// <summary>The quest's points with everything this battle added.</summary>
    public int CurrentPoint { get; private set; }

    /// <summary>The points of the battle itself.</summary>
    public int AddPoint { get; private set; }

    public int WinBonusPoint { get; private set; }

    /// <summary>The points each quest level needs, level 1 first.</summary>
    public List<int> NecessaryPointList { get; private set; }

    public List<MissionClearInfo> CommonMissionClearInfoList { get; private set; }

    public List<MissionClearInfo> CharacterMissionClearInfoList { get; private set; }

    public WinBonusStatus WinBonusPointStatus { get; private set; }

    /// <summary>The wins counted toward the win bonus, this battle included.</summary>
    public int WinCount { get; private set; }

    /// <summary>The wins the win bonus needs; 0 when the quest has none.</summary>
    public int WinCountForWinBonusPoint { get; private set; }

    /// <summary>True when the special result shows its large panel.</summary>
    public bool IsSpecialEffect { get; private set; }

    readonly List<int> _bonusPointList;

    public QuestFinishDetail(JsonData data)
    {
        this.CurrentPoint = (int)data["current_point"];
        this.AddPoint = (int)data["add_point"];
        this.WinBonusPoint = (int)data["win_bonus_point"];
        this._bonusPointList = data["bonus_point_list"].Cast<JsonData>().Select(x => (int)x).ToList();
        this.NecessaryPointList = data["necessary_point_list"].Cast<JsonData>().Select(x => (int)x).ToList();
        this.CommonMissionClearInfoList = data["common_mission_clear_info_list"].Cast<JsonData>().Select(x => new MissionClearInfo(x)).ToList();
        this.CharacterMissionClearInfoList = data["character_mission_clear_info_list"].Cast<JsonData>().Select(x => new MissionClearInfo(x)).ToList();
        this.WinBonusPointStatus = (WinBonusStatus)(int)data["win_bonus_point_status"];
        this.WinCount = (int)data["win_count"];
        this.WinCountForWinBonusPoint = (int)data["win_count_for_win_bonus_point"];
        this.IsSpecialEffect = (bool)data["is_special_effect"];
    }

    public int GetTotalBonusPoint()
    {
        return this._bonusPointList.Sum();
    }

    public int GetTotalCommonMissionClearPoint()
    {
        return this.CommonMissionClearInfoList.Sum(m => m.MissionPoint);
    }

    public int GetTotalCharacterMissionClearPoint()
    {
        return this.CharacterMissionClearInfoList.Sum(m => m.MissionPoint);
    }

    /// <summary>Everything this battle added to the quest's points.</summary>
    public int GetTotalAddPoint()
    {
        return this.AddPoint + this.WinBonusPoint + this.GetTotalBonusPoint() + this.GetTotalCommonMissionClearPoint() + this.GetTotalCharacterMissionClearPoint();
    }
}
