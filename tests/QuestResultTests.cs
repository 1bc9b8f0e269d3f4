/*
 * Tests the quest result screens, which count quest points stage by stage and draw a level bar
 * with the points left in the current level. Open writes a temporary server file that describes
 * one quest result, marks the battle as a quest and opens the given scene. Find and Text read
 * components of active objects by name. The stage tests call each stage directly through
 * SendMessage and check where it starts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class QuestResultTests
{
    // Levels need 100, 150, 200, 250 (ends at 100, 250, 450, 700). From 80 points the stages add
    // 50 (battle), 30 (win bonus, when now achieved), 20 + 10 (bonuses), 40 + 30 (common missions)
    // and 25 (character mission): 130, 160, 190, 260, 285.
    private static void Open(UIManager.ViewScene scene, int point = 80, int winCount = 2, int winCountNeeded = 3, bool isSpecialEffect = false)
    {
        // Clears the previous test's scene, so each Open starts from an empty engine.
        Engine.Reset();
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "{ \"quest\": { \"point\": " + point + ", \"necessary_point_list\": [100, 150, 200, 250], \"add_point\": 50," +
            " \"win_bonus_point\": 30, \"bonus_point_list\": [20, 10], \"common_mission_clear_info_list\": [" +
            " { \"mission_text\": \"M1\", \"mission_point\": 40 }, { \"mission_text\": \"M2\", \"mission_point\": 30 } ]," +
            " \"character_mission_clear_info_list\": [ { \"mission_text\": \"C1\", \"mission_point\": 25 } ], \"win_count\": " + winCount +
            ", \"win_count_for_win_bonus_point\": " + winCountNeeded + ", \"is_special_effect\": " + (isSpecialEffect ? "true" : "false") + " } }");
        Server.GameServer.DataFile = file;
        // The battle type is set before the scene change, so the result scene is opened as a
        // quest's.
        GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Quest;
        UIManager.GetInstance().ChangeViewScene(scene, null);
        // One frame lets the scene start, so the points before counting (80) can be read right
        // away.
        Engine.Frame();
    }

    private static T Find<T>(string name, int index = 0) where T : Component
    {
        return Engine.FindActive(name)[index].GetComponent<T>();
    }

    private static string Text(string name, int index = 0)
    {
        return Find<UILabel>(name, index).text;
    }

    [Fact]
    public void QuestResultCountsEachStageWithALevelUpPerLevelAndOpensTheQuestList()
    {
        var log = new List<string>();
        // Collects log lines so the level-up sounds can be counted. The finally block puts a
        // console sink back even when an assert fails.
        Debug.Sink = log.Add;
        try
        {
            Open(UIManager.ViewScene.QuestResult);
            Assert.Equal("80", Text("PointLabel"));
            Engine.Wait(10f);
        }
        finally
        {
            Debug.Sink = line => System.Console.Error.WriteLine(line);
        }
        // 285 lies between the ends 250 and 450, so the level needs 200 points. The bar has 35 of
        // them, and 450 - 285 = 165 are left.
        Assert.Equal("285", Text("PointLabel"));
        Assert.Equal("165", Text("RestLabel"));
        Assert.Equal(35f / 200f, Find<UISprite>("Bar").fillAmount, 3);
        // Two wins plus this one reach the three needed, so the bonus counts as achieved.
        Assert.Equal("Win bonus achieved!", Text("WinBonusLabel"));
        // After counting, slot 0 shows the last mission counted (C1, +25). Slot 1 still holds M2,
        // but at alpha 0.
        Assert.Equal(new[] { "C1", "+25", "M2" }, new[] { Text("MissionTitle0"), Text("MissionPoint0"), Text("MissionTitle1") });
        Assert.Equal(0f, Find<UILabel>("MissionTitle1").alpha);
        // 100 is crossed by the battle points, 250 by the common missions.
        Assert.Equal(2, log.FindAll(line => line == "[log] se SYS_RESULT_LEVELUP").Count);

        // The quest list lists the common missions first and then the character missions. Closing
        // it removes its title.
        UICamera.Tap("QuestListButton");
        Engine.Frame();
        Assert.Equal("Quest list", Text("TitleLabel"));
        Assert.Equal(new[] { "M1", "M2", "C1" }, new[] { Text("Text", 0), Text("Text", 1), Text("Text", 2) });
        UICamera.Tap("CloseBtn");
        Engine.Frame();
        Assert.Empty(Engine.FindActive("TitleLabel"));
    }

    [Fact]
    public void SpecialResultCountsOnTheLargePanelThenShowsTheSmallOneWithTheQuestAtlas()
    {
        // With the special effect, only the large panel shows at first. It starts 2000 units left
        // of x 400, its logo uses QuestAtlas and its frame has no atlas.
        Open(UIManager.ViewScene.QuestSpecialResult, isSpecialEffect: true);
        Assert.Empty(Engine.FindActive("SmallQuestInfo"));
        Assert.Equal(400f - 2000f, Engine.FindActive("QuestPointInfo")[0].transform.localPosition.x);
        Assert.Equal("QuestAtlas", Find<UISprite>("Logo").atlas.name);
        Assert.Null(Find<UISprite>("Frame").atlas);
        Engine.Wait(1.5f);
        // After 1.5 s both panels show the final 285, and the small panel's icon also uses
        // QuestAtlas.
        Assert.Equal(new[] { "285", "285" }, new[] { Text("PointLabel", 0), Text("PointLabel", 1) });
        Assert.Equal("QuestAtlas", Find<UISprite>("Icon").atlas.name);

        UICamera.Tap("QuestListButton");
        Engine.Frame();
        Assert.Equal("Quest list", Text("TitleLabel"));
    }

    [Fact]
    public void SmallPanelAloneCountsFromThePointsBeforeTheBattle()
    {
        // Without the special effect, only the small panel opens. It starts from the 80 points
        // held before the battle.
        Open(UIManager.ViewScene.QuestSpecialResult);
        Assert.Empty(Engine.FindActive("LargeQuestInfo"));
        Assert.True(int.Parse(Text("PointLabel")) < 100);
        Engine.Wait(1.5f);
        Assert.Equal("285", Text("PointLabel"));
        // The added points are 285 - 80 = 205.
        Assert.Equal("+205", Text("AddPointLabel"));
    }

    /// <summary>
    /// Each row gives the start point, the stage, the stage's diffPoint, the shown points, the rest
    /// and the bar fill. Traced rows: UpdateWinBonusQuestPoint starts at 80 + 50 = 130, which is 30
    /// of level 2's 150, so the fill is 0.2 and the rest 120. With diffPoint 60, the common-mission
    /// stage shows 190 + 60 = 250, the exact start of level 3, so the fill is 0 and the rest 200.
    /// From 640, the bonus stage starts at 720, past the last end 700, so the rest is 0 and the
    /// fill 1.
    /// </summary>
    [Theory]
    [InlineData(80, "UpdateQuestPoint", 0, "80", "20", 0.8f)]
    [InlineData(80, "UpdateWinBonusQuestPoint", 0, "130", "120", 0.2f)]
    [InlineData(80, "UpdateBonusQuestPoint", 0, "160", "90", 0.4f)]
    [InlineData(80, "UpdateCommonMissionQuestPoint", 0, "190", "60", 0.6f)]
    [InlineData(80, "UpdateCommonMissionQuestPoint", 60, "250", "200", 0f)]
    [InlineData(80, "UpdateCharacterMissionQuestPoint", 0, "260", "190", 0.05f)]
    [InlineData(640, "UpdateBonusQuestPoint", 0, "720", "0", 1f)]
    public void EachStageStartsWhereTheLastEndedWithItsLevelAndPointsInLevel(int point, string stage, int diffPoint, string shown, string rest, float fill)
    {
        Open(UIManager.ViewScene.QuestResult, point);
        // SendMessage calls the named stage method on QuestBattleResult with diffPoint as its one
        // argument.
        Find<QuestBattleResult>("QuestBattleResult").SendMessage(stage, diffPoint);
        Assert.Equal(shown, Text("PointLabel"));
        Assert.Equal(rest, Text("RestLabel"));
        Assert.Equal(fill, Find<UISprite>("Bar").fillAmount, 3);
    }

    [Theory]
    [InlineData(0, 3, "2 more wins for the win bonus")]
    [InlineData(5, 3, null)]
    [InlineData(2, 0, null)]
    public void WinBonusShowsTheWinsStillNeededOrNothing(int winCount, int winCountNeeded, string shown)
    {
        // Wins count this battle. With 0 won and 3 needed, one win leaves 2 more. With 5 wins, or
        // with 0 needed, no text is shown.
        Open(UIManager.ViewScene.QuestResult, winCount: winCount, winCountNeeded: winCountNeeded);
        Assert.Equal(shown, shown == null ? null : Text("WinBonusLabel"));
        // The WinBonus object is active only when it has a message to show.
        Assert.Equal(shown != null, Engine.FindActive("WinBonus").Count == 1);
    }
}
