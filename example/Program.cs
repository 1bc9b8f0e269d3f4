// The start: does the engine's part and no more. It boots the game, opens ENTRY the way the game
// reaches it, runs frames, and reads typed commands on standard input:
//   tap NAME      the toolkit's click on the active object of that name
//   scroll DY     drags the scroll view under the pointer by DY
//   wait SECONDS  runs frames for that much game time
//   show          prints the text screen
//   quit          ends the run
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main runs one entry from Entries against the game's singletons and then one frame. It then loops
/// over typed commands, and each tap or scroll is followed by a frame so its effect shows before
/// the next command is read.
/// </summary>
public static class Program
{
    // Each entry opens one part of the game, as the game reaches it; args are the words after ENTRY.
    private static readonly Dictionary<string, Action<string[]>> Entries = new Dictionary<string, Action<string[]>>
    {
        { "boot", args => { } },
        { "quest-result", args => { GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Quest; UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.QuestResult, null); } },
        { "special-quest-result", args => { GameMgr.GetIns().GetDataMgr().m_BattleType = DataMgr.BattleType.Quest; UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.QuestSpecialResult, null); } },
        { "tutorial-battle", args => { GameMgr.GetIns().SetBattleMgr(new Wizard.Battle.Tutorial.Tutorial3BattleMgr(new Wizard.BattleMgr.WithMulliganTutorialBattleMgrContentsCreator(new Wizard.Battle.Recovery.NullRecoveryRecordManager())));
            // The battle manager is set on GameMgr before the Battle view opens, so the view finds
            // it there; this entry uses the Tutorial3BattleMgr with the
            // WithMulliganTutorialBattleMgrContentsCreator and a NullRecoveryRecordManager.
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle, null); } },
        { "watch", args => { GameMgr.GetIns().IsWatchBattle = true; GameMgr.GetIns().SetBattleMgr(new NetworkBattleMgr(new Wizard.BattleMgr.BattleMgrContentsCreator(new Wizard.Battle.Recovery.NullRecoveryRecordManager())));
            // IsWatchBattle is set before the manager and the view, so it is already true when the
            // Battle view opens.
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle, null); } },
        { "network-ai", args => { GameMgr.GetIns().SetBattleMgr(new NetworkBattleMgr(new Wizard.BattleMgr.NetworkAIBattleMgrContentsCreator(new Wizard.Battle.Recovery.NullRecoveryRecordManager())));
            // This follows the same order as watch but with the NetworkAIBattleMgrContentsCreator,
            // and IsWatchBattle is left as it was.
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle, null); } },
        { "story", args => { AreaSelectUI._selectSectionId = args.Length > 0 ? int.Parse(args[0]) : 1; AreaSelectUI._selectCharaId = args.Length > 1 ? int.Parse(args[1]) : 1;
            // The section and character ids are the first two words, and each is 1 when missing;
            // for example, "story 3" selects section 3 and character 1. A word that is not a
            // number makes int.Parse throw and ends the run.
            UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null); } },
        { "tutorial", args => { AreaSelectUI.AREASELECT_MODE = AreaSelectUI.AreaSelectMode.Tutorial; AreaSelectUI._selectSectionId = AreaSelectUI.TUTORIAL_SECTION_ID;
            // The AreaSelect view opens from the callback given to Connect, not at once, and the
            // coroutine runs on the UIManager object, so it only advances as later frames run.
            UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new Wizard.LoadTask(), r => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null))); } },
        { "tutorial-replay", args => { AreaSelectUI.AREASELECT_MODE = AreaSelectUI.AreaSelectMode.TutorialReplay; AreaSelectUI._selectSectionId = AreaSelectUI.TUTORIAL_SECTION_ID;
            // This is the same as tutorial but in TutorialReplay mode.
            UIManager.GetInstance().StartCoroutine(Cute.Toolbox.NetworkManager.Connect(new Wizard.LoadTask(), r => UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null))); } },
        { "recover", args => { var record = LitJson.JsonMapper.ToObject(System.IO.File.ReadAllText(args[0])); var result = new Wizard.Battle.Recovery.ResultConditionInfo(record["result_condition"]);
            // SetRecoveryData takes the setup condition from the JSON file named by the first
            // word, and the log on the next line reads AreaSelectUI's selection fields after that
            // call. The character id is the second word, or 1 if it is missing.
            AreaSelectUI.SetRecoveryData(new Wizard.Battle.Recovery.SetupConditionInfo(record["setup_condition"])); AreaSelectUI._selectCharaId = args.Length > 1 ? int.Parse(args[1]) : 1;
            // This logs the selection together with both sides' class and emote ids from the
            // result condition, then opens AreaSelect.
            Debug.Log("recovered: section " + AreaSelectUI._selectSectionId + " chapter " + AreaSelectUI._selectChapter + " deck " + AreaSelectUI._selectStoryDeckId + " enemy class " + AreaSelectUI._selectStoryEnemyClassId + " emotions " + AreaSelectUI._selectStoryEmotionType + "/" + AreaSelectUI._selectStoryEnemyEmotionType
                + "; result condition: classes " + result.PlayerInfo.ClassId + "/" + result.EnemyInfo.ClassId + " emotes " + result.PlayerInfo.EmoteId + "/" + result.EnemyInfo.EmoteId); UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.AreaSelect, null); } },
    };

    /// <summary>
    /// Main returns 2 for a missing or unknown entry, and 0 when quit is typed or input ends.
    /// </summary>
    public static int Main(string[] argv)
    {
        // The arguments are copied into a list so TakeOption can remove options and their values,
        // leaving ENTRY first with its arguments after it.
        var args = new List<string>(argv);
        // Options are taken before the entry check, so they may stand anywhere, even before ENTRY;
        // for example, "--data d.json story 2" leaves "story 2".
        string data = TakeOption(args, "--data");
        string screen = TakeOption(args, "--screen");
        // Both an empty command line and an unknown entry word print the usage and the entry
        // names.
        if (args.Count == 0 || !Entries.ContainsKey(args[0]))
        {
            Console.WriteLine("usage: dotnet run --project example -- ENTRY [ARGS] [--data FILE] [--screen WxH]");
            Console.WriteLine("entries: " + string.Join(", ", Entries.Keys));
            return 2;
        }
        if (data != null)
        {
            // The data path is made absolute against the current directory at start.
            Server.GameServer.DataFile = System.IO.Path.GetFullPath(data);
        }
        if (screen != null)
        {
            // A value such as 1280x720 gives width 1280 and height 720, and the last argument asks
            // for full screen; a value without "x" has no wh[1] and throws.
            string[] wh = screen.Split('x');
            Screen.SetResolution(int.Parse(wh[0]), int.Parse(wh[1]), true);
        }

        // The entry gets every word after its name, and the frame after it lets the opened view
        // start before any command is read.
        Entries[args[0]](args.Skip(1).ToArray());
        Engine.Frame();

        string line;
        // The loop reads until input ends, so a piped script ends the run with 0 after its last
        // line.
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so runs of spaces count as one separator, and a blank
            // line gives no words and is skipped.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            // The trimmed command is echoed so the output shows each command before its result.
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "tap":
                    // UICamera.Tap returns false when no active object has the name; a frame runs
                    // either way.
                    if (words.Length < 2 || !UICamera.Tap(words[1]))
                    {
                        Console.WriteLine("no active object named " + (words.Length < 2 ? "" : words[1]));
                    }
                    Engine.Frame();
                    break;
                case "scroll":
                    // DY is parsed in the invariant culture, so "-120.5" reads the same under any
                    // locale; a word that is not a number throws.
                    if (words.Length < 2 || !UICamera.Scroll(float.Parse(words[1], CultureInfo.InvariantCulture)))
                    {
                        Console.WriteLine("nothing to scroll");
                    }
                    Engine.Frame();
                    break;
                case "wait":
                    // Without a number, wait runs one second of game time.
                    Engine.Wait(words.Length < 2 ? 1f : float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    // The screen text is printed exactly as returned, with no line end added.
                    Console.Write(Engine.ScreenText());
                    break;
                case "quit":
                    return 0;
                default:
                    // Any unknown word prints the command list, and the loop goes on.
                    Console.WriteLine("commands: tap NAME, scroll DY, wait SECONDS, show, quit");
                    break;
            }
        }
        return 0;
    }

    /// <summary>
    /// TakeOption removes the first NAME and the word after it from args and returns that word;
    /// when NAME is absent or is the last word, it returns null and leaves args unchanged. Only the
    /// first occurrence is taken.
    /// </summary>
    private static string TakeOption(List<string> args, string name)
    {
        int i = args.IndexOf(name);
        if (i < 0 || i + 1 >= args.Count)
        {
            return null;
        }
        string value = args[i + 1];
        args.RemoveRange(i, 2);
        return value;
    }
}
