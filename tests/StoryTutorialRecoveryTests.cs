/*
 * Tests the story chapter select as the tutorial modes and a battle recovery record open it. The
 * constructor resets the engine, the static replay index and the server data, and logs every Debug
 * line with the engine time it was written at. Dispose puts the sink and the static select mode
 * back. Tutorial writes a tutorial step into the server's load answer, runs a LoadTask and opens
 * the screen in its callback. Recover hands AreaSelectUI a setup record before opening the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.Battle.Recovery;
using Xunit;

// Tutorial chapters (steps 1, 11, 21) as the tutorial entries open them; section 1 of chara 1
// (chapters 1-4 open, 3 read) back from a recovery record.
public class StoryTutorialRecoveryTests : IDisposable
{
    /// <summary>
    /// The timestamps let the unlock test measure the delays between sounds and effects.
    /// </summary>
    private readonly List<(float Time, string Line)> _log = new List<(float, string)>();
    /// <summary>
    /// The sink is read before the constructor replaces it, so Dispose can restore the one in place
    /// before the test.
    /// </summary>
    private readonly Action<string> _sink = Debug.Sink;

    public StoryTutorialRecoveryTests()
    {
        Engine.Reset();
        typeof(AreaSelectUI).GetField("_replayChapterIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
        Server.GameServer.DataFile = Path.Combine(AppContext.BaseDirectory, "Server", "data.json");
        Debug.Sink = line => _log.Add((Time.time, line));
    }

    public void Dispose()
    {
        Debug.Sink = _sink;
        // AREASELECT_MODE is static, and a tutorial mode left set would leak into the next test.
        AreaSelectUI.AREASELECT_MODE = AreaSelectUI.AreaSelectMode.Story;
    }

    private static void Tutorial(AreaSelectUI.AreaSelectMode mode, int step, bool isSkip = false)
    {
        // The step is written into the server's load answer before LoadTask runs, so the loaded
        // tutorial data carries it.
        Server.GameServer.Data["load/index"]["data"]["_userTutorial"]["tutorial_step"] = step;
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.IS_SKIP_CLEARED_STORY_BATTLE, isSkip);
        AreaSelectUI.AREASELECT_MODE = mode;
        AreaSelectUI._selectSectionId = AreaSelectUI.TUTORIAL_SECTION_ID;
        // The scene changes only in the load's success callback, so the screen opens with the new
        // tutorial data already loaded.
        UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new LoadTask(), r => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null)));
        Engine.Wait(5);
    }

    private static void Recover(int unlocked, int next, string playerEmote = "emote_2")
    {
        // The recovery record has no section id; the section comes from this saved preference, as
        // the check that _selectSectionId is 1 confirms.
        PlayerPrefsWrapper.SetValue(PlayerPrefsWrapper.LAST_STORY_SECTION_ID, 1);
        // The record always names chapter 3 as the current chapter. The next chapter number and
        // the count of unlocked chapters vary per test.
        AreaSelectUI.SetRecoveryData(new SetupConditionInfo(JsonMapper.ToObject("{'PlayerInfo':{'ClassId':1,'EmoteId':'" + playerEmote
            + "'},'EnemyInfo':{'ClassId':3,'EmoteId':'5'},'ScenarioCurrentChapterNumber':3,'ScenarioNextChapterNumber':" + next + ",'ScenarioNumberOfUnlockedChapters':"
            + unlocked + ",'ScenarioDeckClassId':1,'ScenarioDeckNo':1,'ScenarioDeckIsPreBuild':false,'ScenarioDeckIsTrial':true}")));
        AreaSelectUI._selectCharaId = 1;
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null);
    }

    private static bool Shown(string name)
    {
        return Engine.FindActive(name).Count > 0;
    }

    private static Transform Find(string path)
    {
        return Engine.FindActive("AreaSelect(Clone)")[0].transform.Find(path);
    }

    private static string Selected()
    {
        return Engine.FindActive("Select")[0].transform.parent.name;
    }

    private static bool BackEnabled()
    {
        return Engine.FindActive("BackButton")[0].GetComponent<UIButton>().isEnabled;
    }

    private static UIManager.ViewScene Scene()
    {
        return UIManager.GetInstance().CurrentViewScene;
    }

    private static void Tap(string name)
    {
        Assert.True(UICamera.Tap(name), name);
        Engine.Wait(1);
    }

    [Fact]
    public void TutorialOpensUpToTheStepWithTheTapHintAndStartsTheBattle()
    {
        Tutorial(AreaSelectUI.AreaSelectMode.Tutorial, 21);
        // At step 21, chapters 1 and 2 get a cleared mask, and the tap hint sits on chapter 3.
        Assert.Equal(2, Engine.FindActive("ClearedMask").Count);
        Assert.True(Find("ChapterListRoot/ChapterList/chapterlist_02/TapEffect/CMN_TUTORIAL_TAP_1") != null);
        // In Tutorial mode a tap on another chapter leaves the selection on the step's chapter.
        Tap("chapterlist_00");
        Assert.Equal("chapterlist_02", Selected());
        Tap("chapterlist_02");
        Assert.Equal("A duel on the shore.", Engine.FindActive("Summary")[0].GetComponent<UILabel>().text);
        Assert.False(Shown("CMN_TUTORIAL_TAP_1"));
        Tap("Btn1");
        // Starting the step-21 chapter opens a battle run by Tutorial3BattleMgr.
        Assert.IsType<Wizard.Battle.Tutorial.Tutorial3BattleMgr>(GameMgr.GetIns().GetBattleMgr());
        Assert.Equal(UIManager.ViewScene.Battle, Scene());
    }

    [Fact]
    public void TutorialStepsPickTheSceneAndTheReplayRecordsItsStep()
    {
        // Past the tutorial steps, step 100 opens MyPage instead of the chapter list.
        Tutorial(AreaSelectUI.AreaSelectMode.Tutorial, 100);
        Assert.Equal(UIManager.ViewScene.MyPage, Scene());

        Tutorial(AreaSelectUI.AreaSelectMode.Tutorial, 11);
        Assert.False(Shown("chapterlist_02"));
        Tap("chapterlist_01");
        Tap("Btn1");
        Assert.Equal(UIManager.ViewScene.Scenario, Scene());

        // In TutorialReplay mode other chapters can be selected. The first tap on chapter 3
        // selects it and the second opens it. With skip on, it goes to the scenario and records
        // replay step 21.
        Tutorial(AreaSelectUI.AreaSelectMode.TutorialReplay, 100, true);
        Tap("chapterlist_00");
        Assert.Equal("chapterlist_00", Selected());
        Tap("chapterlist_02");
        Tap("chapterlist_02");
        Tap("Btn1");
        Assert.Equal(UIManager.ViewScene.Scenario, Scene());
        Assert.Equal(21, Data.Load.data._userTutorial.tutorial_replay_step);

        // The same replay with skip off goes to the battle instead.
        Tutorial(AreaSelectUI.AreaSelectMode.TutorialReplay, 100);
        Tap("chapterlist_02");
        Tap("Btn1");
        Assert.Equal(UIManager.ViewScene.Battle, Scene());
    }

    [Fact]
    public void AfterAClearTheUnlockStatesRunInOrderWithTheSectionsDelays()
    {
        // Three chapters unlocked and chapter 4 named as next means chapter 4 is unlocked now. The
        // unlock plays in states, and back stays disabled until it ends.
        Recover(3, 4);
        Engine.Wait(1.5f);
        Transform label = Find("ChapterListRoot/ChapterList/chapterlist_02/Clear");
        Assert.Equal("READ", label.GetComponent<UILabel>().text);
        // After 1.5 s, chapter 3 reads READ with its clear effect. Chapter 4's map icon is not
        // shown yet and back is still disabled.
        Assert.False(label.Find("cmn_ui_clear_2") == null || Shown("mapicon_03") || BackEnabled());
        Engine.Wait(4);
        Assert.Equal("chapterlist_03", Selected());
        Assert.True(Shown("mapicon_03") && BackEnabled());
        Assert.Equal("mapicon_new", Find("Map/MapIconEffect").GetComponent<UISprite>().spriteName);
        // Once the unlock ends, scrolling moves the selection again.
        Assert.True(UICamera.Scroll(80));
        Engine.Wait(1);
        Assert.Equal("chapterlist_02", Selected());
        var steps = _log.FindAll(entry => entry.Line.Contains("SYS_MAP_") || entry.Line.Contains("CMN_MAP_CHAPTER_1"));
        // Each log line's " at ..." tail is cut off so that only the sound or effect name is
        // compared.
        Assert.Equal(new[] { "[log] se SYS_MAP_CLEAR", "[log] se SYS_MAP_CAMERA_MOVE", "[log] effect CMN_MAP_CHAPTER_1", "[log] se SYS_MAP_NEW_AREA_RELEASE" },
            steps.ConvertAll(entry => entry.Line.Split(" at ")[0]));
        // 1.1 s + chapter 3's 0.5 s effect and 1 s move delays; 1 s focus + chapter 4's 0.5 s, less 0.55 s.
        Assert.InRange(steps[1].Time - steps[0].Time, 2.6f, 2.7f);
        Assert.InRange(steps[3].Time - steps[1].Time, 0.9f, 1.1f);
    }

    [Fact]
    public void NoUnlockWithoutMoreOpenChaptersOrWithTheNextPlayed()
    {
        // The first pair has no more chapters than the four already open. The second names chapter
        // 3, the chapter just played, as next. Neither plays a clear effect.
        foreach (int[] unlockedNext in new[] { new[] { 4, 5 }, new[] { 2, 3 } })
        {
            Recover(unlockedNext[0], unlockedNext[1]);
            Engine.Wait(1.5f);
            Assert.True(Shown("mapicon_03") && BackEnabled());
            Assert.False(Shown("cmn_ui_clear_1") || Shown("cmn_ui_clear_2"));
        }
    }

    [Fact]
    public void SphereSwitchesToTheMapTogglesAndInfoHintAreRemembered()
    {
        PlayerPrefsWrapper.SetBool(PlayerPrefsWrapper.IS_SKIP_CLEARED_STORY_BATTLE, false);
        zenvalor.NtFreshManTutorial.GetInstance().ToggleFreshman(zenvalor.NtFreshManTutorial.FreshManType.STORY, true);
        Recover(4, 5);
        Engine.Wait(5);
        // The Sphere moves the list to x 300 and hides the scroll collision and the map icon
        // effect. Scrolling then moves the map by the scrolled amount.
        Tap("Sphere");
        Assert.Equal(300f, Find("ChapterListRoot").localPosition.x);
        Assert.False(Shown("ScrollCollision") || Shown("MapIconEffect"));
        float y = Find("Map").localPosition.y;
        Assert.True(UICamera.Scroll(100));
        Assert.Equal(y + 100, Find("Map").localPosition.y);
        Tap("Sphere");
        // A second tap brings the list back to x -200 and shows the icon effect again.
        Assert.True(Shown("MapIconEffect") && Find("ChapterListRoot").localPosition.x == -200f);
        Tap("chapterlist_01");
        // The skip toggle set here stays on after the screen opens again for another section.
        Tap("SkipToggle");

        AreaSelectUI._selectSectionId = 2;
        AreaSelectUI._selectCharaId = 2;
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null);
        Engine.Wait(5);
        Assert.True(Find("RightParts/SkipToggle").GetComponent<UIToggle>().value);
        Assert.Equal(-24f, Find("InfoInOut").localPosition.x);
        // The info panel moves from -24 to -451 and keeps that position when the screen opens
        // again.
        Tap("InfoButton");
        Assert.Equal(-451f, Find("InfoInOut").localPosition.x);
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null);
        Engine.Wait(5);
        Assert.Equal(-451f, Find("InfoInOut").localPosition.x);
    }

    [Fact]
    public void RecoveryRecordSetsTheSelectionAndTheListOpensOnIt()
    {
        AreaSelectUI._selectStoryEmotionType = 7;
        // The record's player EmoteId sets the emotion type: "7" gives 7 and "emote_2" gives 2.
        Recover(4, 5, "7");
        Assert.Equal(7, AreaSelectUI._selectStoryEmotionType);
        Recover(4, 5);
        Assert.Equal(2, AreaSelectUI._selectStoryEmotionType);
        // The record also sets the enemy class, the section from the saved preference and the
        // trial and prebuilt deck flags.
        Assert.True(AreaSelectUI._selectStoryEnemyClassId == 3 && AreaSelectUI._selectSectionId == 1 && Data.StoryInfo.IsTrialDeck && !Data.StoryInfo.IsPreBuildDeck);
        Engine.Wait(5);
        // After opening, the selected chapter is 4.
        Assert.Equal(4, AreaSelectUI.GetSelectChapterData().ChapterID);

        // A result record reads its player and enemy class and emote ids the same way, keeping an
        // empty emote id as an empty string.
        var result = new ResultConditionInfo(JsonMapper.ToObject("{'PlayerInfo':{'ClassId':2,'EmoteId':'e_1'},'EnemyInfo':{'ClassId':4,'EmoteId':''},'ScenarioCurrentChapterNumber':3}"));
        Assert.Equal(new object[] { 2, "e_1", 4, "", 0 }, new object[] { result.PlayerInfo.ClassId, result.PlayerInfo.EmoteId, result.EnemyInfo.ClassId, result.EnemyInfo.EmoteId, result.ScenarioCurrentChapterNumber });
    }
}
