/*
 * Tests the story chapter select screen (AreaSelectUI) against the shipped server data. It covers
 * which chapters open, how scrolling and taps move the selection, the dialogs from a chapter to
 * the scenario, sub-chapters, leaving the screen and the per-deck battle setting overrides. Open
 * resets the engine and the static selection state, then opens the AreaSelect scene and gives it
 * five seconds of engine time. Tap and Scroll assert that the input hit something and then wait
 * one second. The story_start request the server last got shows what was started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The story chapter select (AreaSelectUI) opened as the start's "story" entry does, on the shipped
// server data: section 1 of chara 1 has chapters 1-4 open (1, 2 cleared, 3 read and without a
// battle, 4 new, duplicate-class, its AI deck under maintenance) and 5 closed; chapter 2 has two
// sub-chapters; section 2 (leader select) of chara 2 has one chapter.
public class StorySelectTests
{
    private static void Open(int section, int chara)
    {
        Engine.Reset();
        Server.GameServer.DataFile = Path.Combine(AppContext.BaseDirectory, "Server", "data.json");
        // A skip setting left on by another test would change the start flow, as the skip toggle
        // in the default-deck test shows.
        Wizard.PlayerPrefsWrapper.SetBool(Wizard.PlayerPrefsWrapper.IS_SKIP_CLEARED_STORY_BATTLE, false);
        // Static fields outlive Engine.Reset, so the private replay index and the class chapter
        // count are put back by hand before each opening.
        typeof(AreaSelectUI).GetField("_replayChapterIndex", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
        AreaSelectUI.ClearClassChapterNum();
        AreaSelectUI._selectSectionId = section;
        AreaSelectUI._selectCharaId = chara;
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null);
        // Five seconds of engine time let the list finish opening before anything is checked.
        Engine.Wait(5);
    }

    private static bool Shown(string name)
    {
        return Engine.FindActive(name).Count > 0;
    }

    /// <summary>The text of the first active label so named (the newest dialog's first), or at a path under it.</summary>
    private static string Label(string name, string path = null)
    {
        Transform t = Engine.FindActive(name)[0].transform;
        return (path == null ? t : t.Find(path)).GetComponent<UILabel>().text;
    }

    private static string Selected()
    {
        // The Select marker sits under the selected chapter button, so its parent's name tells
        // which chapter is selected.
        return Engine.FindActive("Select")[0].transform.parent.name;
    }

    private static void Tap(string name)
    {
        Assert.True(UICamera.Tap(name), name);
        Engine.Wait(1);
    }

    private static void Scroll(float dy)
    {
        Assert.True(UICamera.Scroll(dy));
        Engine.Wait(1);
    }

    private static string StoryStart()
    {
        // This is the body of the last story_start request, so it shows the story ids and the deck
        // that were started.
        return Server.GameServer.Data["story_start"].ToJsonString();
    }

    [Fact]
    public void StoryListOpensWithAButtonPerOpenChapterAndTheNewestSelected()
    {
        Open(1, 1);
        // Buttons count from 00, so chapterlist_03 is the fourth and newest open chapter. Closed
        // chapter 5 gets no button.
        Assert.True(Shown("chapterlist_03"));
        Assert.False(Shown("chapterlist_04"));
        Assert.Equal("chapterlist_03", Selected());
        Assert.Equal("Story", Label("TopBar(Clone)", "Title"));
        Assert.Equal("Ayla and Cora face the warden.", Label("RightParts", "Summary"));
        Assert.Equal("CLEAR", Label("chapterlist_00", "Clear"));
        // The Maintenance marker under chapter 4's button is active.
        Assert.True(Engine.FindActive("chapterlist_03")[0].transform.Find("Maintenance").gameObject.activeSelf);
        Assert.False(Shown("SkipToggle"));
        Assert.False(Shown("SubtitleToggle"));
        Assert.False(Shown("InSceneLoading"));
    }

    [Fact]
    public void SelectionFollowsTheListPositionAndTapsWithTogglesAndArrows()
    {
        Open(1, 1);
        // Each 80 of scroll moves the selection one chapter back. Chapter 3, read and without a
        // battle, shows the subtitle toggle but not the skip toggle.
        Scroll(80);
        Assert.Equal("chapterlist_02", Selected());
        Assert.Equal("Ayla rests in a snowed-in inn.", Label("RightParts", "Summary"));
        Assert.True(Shown("SubtitleToggle"));
        Assert.False(Shown("SkipToggle"));
        Assert.True(Shown("ArrowUp") && Shown("ArrowDown"));

        // A tap on a chapter that is not selected only selects it. The cleared chapter 2 shows the
        // skip toggle instead of the subtitle toggle.
        Tap("chapterlist_01");
        Assert.Equal("chapterlist_01", Selected());
        Assert.True(Shown("SkipToggle"));
        Assert.False(Shown("SubtitleToggle"));

        // Scrolling stops at both ends of the list. At the newest chapter the up arrow hides, and
        // at the oldest the down arrow hides.
        Scroll(-400);
        Assert.Equal("chapterlist_03", Selected());
        Assert.False(Shown("ArrowUp"));
        Scroll(1000);
        Assert.Equal("chapterlist_00", Selected());
        Assert.False(Shown("ArrowDown"));
        Assert.True(Shown("ArrowUp"));
    }

    [Fact]
    public void StartingAChapterGoesThroughSummaryDeckListAndConfirmToTheScenario()
    {
        Open(1, 1);
        // Tapping the chapter that is already selected opens its summary. Both leaders of this
        // duplicate-class chapter are shown.
        Tap("chapterlist_03");
        Assert.Equal("Chapter summary", Label("TitleLabel"));
        Assert.True(Shown("leader_1") && Shown("leader_3"));
        Tap("Btn1");
        Assert.Equal("Choose a deck", Label("TitleLabel"));
        // The deck list leaves out deck_2. deck_3 is incomplete and opens a notice instead of the
        // confirm.
        Assert.False(Shown("deck_2"));
        Tap("deck_3");
        Assert.Equal("Incomplete deck", Label("TitleLabel"));
        Tap("CloseBtn");
        Tap("deck_1");
        Assert.Equal("Start the story with Wood Rush?", Label("Text"));
        Tap("Btn1");

        Assert.Equal(UIManager.ViewScene.Scenario, UIManager.GetInstance().CurrentViewScene);
        // Chapter 4 starts story 1014 with the chosen deck 1.
        Assert.Equal("{\"is_limited\":false,\"story_ids\":[1014],\"deck_id\":1}", StoryStart());
        DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
        // Starting also fills the data manager with the battle's chara, 3D field, story BGM and
        // seven-card enemy deck, plus both emotion types.
        Assert.Equal(1, dataMgr.GetPlayerCharaId());
        Assert.Equal(7, dataMgr.m_3DFieldId);
        Assert.Equal("bgm_story_boss", dataMgr.m_StoryBgmId);
        Assert.Equal(7, dataMgr.m_EnemyDeck.Count);
        Assert.Equal(2, AreaSelectUI._selectStoryEmotionType);
        Assert.Equal(3, AreaSelectUI._selectStoryEnemyEmotionType);
    }

    [Fact]
    public void SubChaptersArePickedFromTheirDialogWhichCancellingTheSummaryReopens()
    {
        Open(1, 1);
        // A 160 scroll moves two chapters back to chapter 2. Tapping it while it is selected opens
        // the sub-chapter dialog.
        Scroll(160);
        Tap("chapterlist_01");
        Assert.Equal("Choose a sub-chapter", Label("TitleLabel"));
        Assert.Equal("2-1. Upstream", Label("subchapter_1", "Label"));
        Tap("subchapter_2");
        Assert.Equal("The river turns.", Label("Summary"));
        // Btn2 cancels the summary and reopens the sub-chapter dialog rather than closing
        // everything.
        Tap("Btn2");
        Assert.Equal("Choose a sub-chapter", Label("TitleLabel"));
        // Picking all sub-chapters sends both story ids, 10121 and 10122.
        Tap("subchapter_all");
        Tap("Btn1");
        // deck_2 is shown but disabled here. Tapping it leaves the deck list open.
        Assert.False(Engine.FindActive("deck_2")[0].GetComponent<UIButton>().isEnabled);
        Tap("deck_2");
        Assert.Equal("Choose a deck", Label("TitleLabel"));
        Tap("deck_1");
        Tap("Btn1");

        Assert.Equal("{\"is_limited\":false,\"story_ids\":[10121,10122],\"deck_id\":1}", StoryStart());
        // The deck's battle setting switches the player chara to 3, while CHARA_ID_RESERVE keeps
        // the chara 1 it replaced.
        Assert.Equal(3, GameMgr.GetIns().GetDataMgr().GetPlayerCharaId());
        Assert.Equal(1, AreaSelectUI.CHARA_ID_RESERVE);
    }

    [Fact]
    public void LeavingClosesTheListAndReleasesWhatItLoaded()
    {
        Open(1, 1);
        // Reads ResourcesManager's private set of loaded asset paths, to check that leaving the
        // screen empties it.
        var loaded = (HashSet<string>)typeof(Cute.ResourcesManager).GetField("_loadedAssetPaths", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(Cute.Toolbox.ResourcesManager);
        Assert.NotEmpty(loaded);
        Tap("BackButton");
        // BackButton leads to ClassSelectionPage, and the list and its loaded assets are gone.
        Assert.Equal(UIManager.ViewScene.ClassSelectionPage, UIManager.GetInstance().CurrentViewScene);
        Assert.False(Shown("chapterlist_00"));
        Assert.Empty(loaded);
    }

    [Fact]
    public void ChaptersWithoutADeckChoiceTakeTheDefaultDeckAndLeaderSelectSectionsSkipTheSummary()
    {
        Open(1, 1);
        Scroll(80);
        // Chapter 3 has no deck choice. Its dialog shows the subtitle option, and Btn1 goes
        // straight to the scenario with default deck 91.
        Tap("chapterlist_02");
        Assert.True(Shown("Subtitles"));
        Tap("Btn1");
        Assert.Equal(UIManager.ViewScene.Scenario, UIManager.GetInstance().CurrentViewScene);
        Assert.Equal("{\"is_limited\":false,\"story_ids\":[1013],\"deck_id\":91}", StoryStart());

        Open(1, 1);
        Scroll(1000);
        Tap("chapterlist_00");
        Tap("Btn1");
        // The first chapter starts the Prologue scene instead of Scenario.
        Assert.Equal(UIManager.ViewScene.Prologue, UIManager.GetInstance().CurrentViewScene);

        Open(1, 1);
        Tap("chapterlist_01");
        // With the skip toggle on, the cleared chapter 2 goes from the sub-chapter dialog straight
        // to its start with deck 91, and no deck list opens.
        Tap("SkipToggle");
        Tap("chapterlist_01");
        Tap("subchapter_1");
        Tap("Btn1");
        Assert.Equal("{\"is_limited\":false,\"story_ids\":[10121],\"deck_id\":91}", StoryStart());

        Open(2, 2);
        // In leader select section 2, tapping the chapter opens the deck list at once, with deck_2
        // enabled and deck_1 disabled.
        Tap("chapterlist_00");
        Assert.Equal("Choose a deck", Label("TitleLabel"));
        Assert.True(Engine.FindActive("deck_2")[0].GetComponent<UIButton>().isEnabled);
        Assert.False(Engine.FindActive("deck_1")[0].GetComponent<UIButton>().isEnabled);
    }

    [Fact]
    public void BattleSettingsOverrideOnlyWhatTheyName()
    {
        Engine.Reset();
        // Each BattleSettingData applies only when its DeckClassId matches _selectClassDeckId. The
        // story's own field 4 and BGM "story_bgm" stay where the matching setting names nothing.
        AreaSelectUI.SetSelectStoryData(new StoryInfoData
        {
            chara_id = 1, battle3dfield_id = 4, bgm_id = "story_bgm",
            BattleSettingDatas =
            {
                new BattleSettingData { DeckClassId = 1, SkinOverRide = 3 },
                new BattleSettingData { DeckClassId = 2, Battler3DFieldIdOverRide = 9, BgmIdOverRide = "boss", PlayerEmotionOverRide = 4 },
            },
        });
        DataMgr dataMgr = GameMgr.GetIns().GetDataMgr();
        dataMgr.SetPlayerCharaId(1);
        AreaSelectUI._selectStoryEmotionType = 1;
        AreaSelectUI._selectStoryEnemyEmotionType = 1;

        AreaSelectUI._selectClassDeckId = 1;
        // Deck class 1 overrides only the skin, so the player chara becomes 3, and the field, BGM
        // and emotion keep their story or earlier values.
        AreaSelectUI.CheckAndOverrideCharaID(true);
        Assert.Equal(3, dataMgr.GetPlayerCharaId());
        AreaSelectUI.CheckAndOverride3dBattleFieldID();
        AreaSelectUI.CheckAndOverrideBgmID();
        AreaSelectUI.CheckAndOverrideEmotionId();
        Assert.Equal(4, dataMgr.m_3DFieldId);
        Assert.Equal("story_bgm", dataMgr.m_StoryBgmId);
        Assert.Equal(1, AreaSelectUI._selectStoryEmotionType);
        // Returning the chara id restores the id that was replaced (1) and sets CHARA_ID_RESERVE
        // back to 0.
        AreaSelectUI.CheckAndReturnCharaID();
        Assert.Equal(1, dataMgr.GetPlayerCharaId());
        Assert.Equal(0, AreaSelectUI.CHARA_ID_RESERVE);

        AreaSelectUI._selectClassDeckId = 2;
        AreaSelectUI.CheckAndOverride3dBattleFieldID();
        AreaSelectUI.CheckAndOverrideBgmID();
        AreaSelectUI.CheckAndOverrideEmotionId();
        Assert.Equal(9, dataMgr.m_3DFieldId);
        Assert.Equal("boss", dataMgr.m_StoryBgmId);
        Assert.Equal(4, AreaSelectUI._selectStoryEmotionType);
        // Deck class 2 overrides the player emotion only, so the enemy emotion stays 1.
        Assert.Equal(1, AreaSelectUI._selectStoryEnemyEmotionType);

        // No setting matches deck class 3, so the field keeps the 9 set by class 2 rather than
        // going back to 4.
        AreaSelectUI._selectClassDeckId = 3;
        AreaSelectUI.CheckAndOverride3dBattleFieldID();
        Assert.Equal(9, dataMgr.m_3DFieldId);
    }
}
