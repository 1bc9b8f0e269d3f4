/*
 * Plays the battle screen end to end through the engine stubs. Open writes the shared battle data
 * to a temporary file, installs a battle manager, switches to the Battle view scene and runs two
 * frames. The tests then tap objects by name, advance time with Engine.Wait, and read back labels,
 * active child markers, the managers' card lists and the captured log. Debug output goes to the
 * instance's _log from Open on, and Dispose puts back the sink seen when the class was first used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using Wizard;
using Wizard.Battle.Recovery;
using Wizard.Battle.Resource;
using Wizard.Battle.Tutorial;
using Wizard.Battle.View;
using Wizard.Battle.View.Vfx;
using Wizard.BattleMgr;
using Xunit;

public class BattleTests : IDisposable
{
    /// <summary>
    /// Read once, before any test installs its own lambda, so Dispose always restores the original
    /// sink and never another test's list.
    /// </summary>
    private static readonly Action<string> s_sink = Debug.Sink;

    /// <summary>
    /// The player's three field cards come before the enemy's three field cards and two deck cards,
    /// and the tests depend on this order. For example, card_5 must show Orc's 2/4, and the AI log
    /// numbers Dragon and Storm #7 and #8.
    /// </summary>
    private const string Data = @"{ ""battle/start"": { ""turn_time"": 20,
      ""player"": { ""pp"": 3, ""chara_id"": 1, ""skin_id"": 100, ""cards"": [
        { ""name"": ""Goblin"", ""type"": ""unit"", ""cost"": 1, ""atk"": 1, ""life"": 2, ""place"": ""field"" },
        { ""name"": ""Knight"", ""type"": ""unit"", ""cost"": 2, ""atk"": 2, ""life"": 2, ""place"": ""field"", ""skill"": ""banish"" },
        { ""name"": ""Archer"", ""type"": ""unit"", ""cost"": 2, ""atk"": 3, ""life"": 1, ""place"": ""field"", ""skill"": ""random"" } ] },
      ""enemy"": { ""pp"": 4, ""chara_id"": 2, ""skin_id"": 100, ""cards"": [
        { ""name"": ""Slime"", ""type"": ""unit"", ""cost"": 1, ""atk"": 1, ""life"": 1, ""place"": ""field"" },
        { ""name"": ""Orc"", ""type"": ""unit"", ""cost"": 3, ""atk"": 2, ""life"": 4, ""place"": ""field"" },
        { ""name"": ""Wolf"", ""type"": ""unit"", ""cost"": 2, ""atk"": 2, ""life"": 1, ""place"": ""field"", ""summoned"": true, ""tribe"": [""Beast""] },
        { ""name"": ""Dragon"", ""type"": ""unit"", ""cost"": 5, ""atk"": 5, ""life"": 5, ""place"": ""deck"", ""tribe"": [""Dragon"", ""Beast""] },
        { ""name"": ""Storm"", ""type"": ""spell"", ""cost"": 2, ""place"": ""deck"" } ] } } }";

    private readonly List<string> _log = new List<string>();

    // Opens the Battle view on mgr the way the start's entries do, on this test's data.
    private BattleManagerBase Open(BattleManagerBase mgr, bool watch = false)
    {
        Engine.Reset();
        string file = Path.GetTempFileName();
        File.WriteAllText(file, Data);
        Server.GameServer.DataFile = file;
        // Installed before the scene change, so lines logged while the battle opens, such as the
        // card-event setup line, reach _log.
        Debug.Sink = line => _log.Add(line);
        GameMgr.GetIns().IsWatchBattle = watch;
        GameMgr.GetIns().SetBattleMgr(mgr);
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle, null);
        // Only two frames run, with no timed wait: at this point the tutorial still shows both PP
        // labels empty and ignores taps until half a second has passed.
        Engine.Frame();
        Engine.Frame();
        return mgr;
    }

    public void Dispose()
    {
        Debug.Sink = s_sink;
    }

    private BattleManagerBase OpenTutorial()
    {
        return Open(new Tutorial3BattleMgr(new WithMulliganTutorialBattleMgrContentsCreator(new NullRecoveryRecordManager())));
    }

    private static string Text(string name)
    {
        // With no active object of that name, indexing the empty list throws and fails the test.
        return Engine.FindActive(name)[0].GetComponent<UILabel>().text;
    }

    private static bool Shown(string card, string child)
    {
        // Gives false for a missing child as well as an inactive one.
        return Engine.FindActive(card)[0].transform.Find(child) is Transform t && t.gameObject.activeSelf;
    }

    private static void Tap(string name)
    {
        Assert.True(UICamera.Tap(name));
        Engine.Frame();
    }

    [Fact]
    public void TutorialMainPhaseShowsBothPpTotalsTogetherAndTakesTouchesOnlyAfter()
    {
        OpenTutorial();
        Assert.Equal(new[] { "", "" }, new[] { Text("Pp"), Engine.FindActive("Pp")[1].GetComponent<UILabel>().text });
        Assert.Equal("2/4", Engine.FindActive("card_5")[0].transform.Find("Stats").GetComponent<UILabel>().text);
        Tap("card_1");
        Assert.False(Shown("card_1", "Selected"));
        Engine.Wait(0.5f);
        // After half a second the labels read 4, the enemy's pp in Data, and 3, the player's.
        Assert.Equal("4", Engine.FindActive("Pp")[0].GetComponent<UILabel>().text);
        Assert.Equal("3", Engine.FindActive("Pp")[1].GetComponent<UILabel>().text);
        Tap("card_1");
        Assert.True(Shown("card_1", "Selected"));
    }

    [Fact]
    public void WatchingKeepsTheTimerAndRegistersNoTargetAndTheLogButtonKeepsTheSelection()
    {
        BattleManagerBase mgr = Open(new NetworkBattleMgr(new BattleMgrContentsCreator(new NullRecoveryRecordManager())), true);
        // While watching, a 25-second wait past turn_time 20 leaves the timer at "-" with no turn
        // end logged. The attack on card_4 never lands, since the enemy keeps all three field
        // cards.
        Tap("card_1");
        Tap("card_4");
        Engine.Wait(25f);
        Assert.Equal("-", Text("TurnTimer"));
        Assert.DoesNotContain(_log, l => l.Contains("Turn end"));
        Assert.Equal(3, mgr.BattleEnemy.FieldCards.Count);
        Tap("BattleLogButton");
        Assert.Single(Engine.FindActive("BattleLogWindow"));
        Assert.True(Shown("card_1", "Selected"));
        Assert.True(mgr.BattlePlayer.PlayerBattleView.IsSelecting);
    }

    [Fact]
    public void ForecastIconsGoOnTheCardsTheAttackWouldDestroyBanishOrPickAtRandom()
    {
        OpenTutorial();
        Engine.Wait(1f);
        Tap("card_1");
        // Goblin's atk 1 marks Slime (card_4) and Wolf (card_6), both at life 1, for death, but
        // not Orc (card_5, life 4). Each log-button tap drops the previous selection. Knight's
        // banish marks all three cards and card_4 loses its death icon. For Archer, the random
        // icon sits 35 units above the death one, at 125 against 90.
        Assert.Equal(new[] { true, false, true }, new[] { Shown("card_4", "forecast_death"), Shown("card_5", "forecast_death"), Shown("card_6", "forecast_death") });
        Tap("BattleLogButton");
        Tap("card_2");
        Assert.True(Shown("card_4", "forecast_banish") && Shown("card_5", "forecast_banish") && Shown("card_6", "forecast_banish"));
        Assert.False(Shown("card_4", "forecast_death"));
        Tap("BattleLogButton");
        Tap("card_3");
        Assert.Equal(new Vector3(0f, 125f, -1f), Engine.FindActive("forecast_random")[0].transform.localPosition);
        Assert.Equal(new Vector3(0f, 90f, -1f), Engine.FindActive("forecast_death")[0].transform.localPosition);
    }

    [Fact]
    public void RandomForecastOnAClassCardKeepsTheBasePlace()
    {
        OpenTutorial();
        var card = new BattleCardBase(9, true, JsonMapper.ToObject(@"{ ""name"": ""Leader"", ""type"": ""class"", ""cost"": 0, ""place"": ""field"" }"));
        var view = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/Battle/BattleCard")).GetComponent<BattleCardView>();
        view.Set(card);
        ForecastRandomSkillUseCardVfx.Create(view, new BattleResourceMgr()).Play();
        // Built apart from the battle, a class card keeps its random icon at y 90, where the death
        // icon sits in the test above, rather than the raised 125.
        Assert.Equal(new Vector3(0f, 90f, -1f), view.transform.Find(ForecastRandomSkillUseCardVfx.ICON).localPosition);
    }

    [Fact]
    public void LogButtonCancelsTheSelectionThenShowsOneRowPerEntryAndMovesOnATallScreen()
    {
        Screen.SetResolution(2436, 1125, true);
        BattleManagerBase mgr = OpenTutorial();
        // The wide screen is set only during Open, yet a second after the switch back to 1920x1080
        // the log button is still at x -800.
        Screen.SetResolution(1920, 1080, true);
        Engine.Wait(1f);
        Assert.Equal(-800f, Engine.FindActive("BattleLogButton")[0].transform.localPosition.x);
        // Knight attacks Orc and Goblin attacks Slime, then Archer is only selected. The log
        // button cancels that selection and lists the two attacks in order, with a Separator under
        // the first row only. The enemy is left with just Wolf.
        Tap("card_2");
        Tap("card_5");
        Tap("card_1");
        Tap("card_4");
        Tap("card_3");
        Tap("BattleLogButton");
        Assert.False(mgr.BattlePlayer.PlayerBattleView.IsSelecting);
        Assert.Empty(Engine.FindActive("forecast_death"));
        List<GameObject> rows = Engine.FindActive("BattleLogInfoItem");
        Assert.Equal(2, rows.Count);
        Assert.Equal("Knight attacks Orc", rows[0].transform.Find("Description").GetComponent<UILabel>().text);
        Assert.Equal("banished", rows[0].transform.Find("Value").GetComponent<UILabel>().text);
        Assert.Equal("1 damage, destroyed", rows[1].transform.Find("Value").GetComponent<UILabel>().text);
        Assert.Equal(new[] { true, false }, new[] { Shown("BattleLogInfoItem", "Separator"), rows[1].transform.Find("Separator").gameObject.activeSelf });
        Assert.Equal(new[] { 1, 3 }, new[] { mgr.BattleEnemy.FieldCards.Count, mgr.BattlePlayer.FieldCards.Count });
    }

    [Fact]
    public void TheAITurnCopiesItsDeckCardsAndSummonedCards()
    {
        OpenTutorial();
        // 21 seconds pass turn_time 20, so the AI turn runs. The summoned Wolf is copied as #0
        // with cost 0 instead of 2, while the deck cards keep their numbers 7 and 8 and their
        // costs.
        Engine.Wait(21f);
        Assert.Equal(new[] {
            "[log] AI copy: SummonedVirtualCard #0 Wolf cost 0 enemy tribes [Beast] follower",
            "[log] AI copy: DeckVirtualCard #7 Dragon cost 5 enemy tribes [Dragon,Beast] follower",
            "[log] AI copy: DeckVirtualCard #8 Storm cost 2 enemy tribes [] spell" }, _log.FindAll(l => l.Contains("AI copy")));
    }

    [Fact]
    public void OnlineBattleAgainstAnAISetsUpNoCardEvents()
    {
        BattleManagerBase mgr = Open(new NetworkBattleMgr(new NetworkAIBattleMgrContentsCreator(new NullRecoveryRecordManager())));
        Engine.Wait(0.5f);
        // No card actions are set up, so tapping Archer doesn't select it and its Skill stays null
        // despite "random" in Data.
        Assert.Contains(_log, l => l.Contains("NetworkAIBattleSetupCardEvent (card actions set up: 0)"));
        Tap("card_3");
        Assert.False(Shown("card_3", "Selected"));
        Assert.Null(mgr.BattlePlayer.Cards[2].Skill);
    }

    [Fact]
    public void TheTimerCountsDownAlertsAndEndsTheTurnAndTheBasePhaseDropsTheSelection()
    {
        BattleManagerBase mgr = Open(new NetworkBattleMgr(new BattleMgrContentsCreator(new NullRecoveryRecordManager())));
        Assert.Equal("20", Text("TurnTimer"));
        // After 11 seconds the timer shows 20 - 11 = 9 with the alert mark. The next 9 seconds
        // reach turn_time: one turn end is logged, the timer restarts at 20 and card_2 is
        // deselected, yet a new tap still selects.
        Engine.Wait(11f);
        Assert.Equal("9 !", Text("TurnTimer"));
        Tap("card_1");
        Tap("card_4");
        Tap("card_1");
        Assert.False(mgr.BattlePlayer.PlayerBattleView.IsSelecting);
        Tap("card_2");
        Tap("card_2");
        Tap("card_1");
        Assert.True(Shown("card_2", "Selected") && !Shown("card_1", "Selected"));
        Engine.Wait(9f);
        Assert.Single(_log.FindAll(l => l.Contains("Turn end")));
        Assert.Equal("20", Text("TurnTimer"));
        Assert.False(Shown("card_2", "Selected"));
        Tap("card_1");
        Assert.True(Shown("card_1", "Selected"));
    }

    [Fact]
    public void CopiesTakeWhatTheirKindSays()
    {
        JsonData spell = JsonMapper.ToObject(@"{ ""name"": ""Bolt"", ""type"": ""spell"", ""cost"": 3, ""place"": ""field"", ""summoned"": true, ""tribe"": [""Fire""] }");
        // From the same player spell (index 4, cost 3), the summoned copy reports index 0, cost 0,
        // and player, spell and leader all false, keeping only name and tribe. The deck copy keeps
        // index, cost, side and spell flag.
        var summoned = new SummonedVirtualCard(new BattleCardBase(4, true, spell), null);
        Assert.Equal(new object[] { 0, 0, false, false, false, "Bolt", "Fire" }, new object[] { summoned.CardIndex, summoned.Cost, summoned.IsPlayer, summoned.IsSpell, summoned.IsLeader, summoned.CardName, summoned.Tribes[0] });
        var deck = new DeckVirtualCard(new BattleCardBase(4, true, spell), null);
        Assert.Equal(new object[] { 4, 3, true, true }, new object[] { deck.CardIndex, deck.Cost, deck.IsPlayer, deck.IsSpell });
    }
}
