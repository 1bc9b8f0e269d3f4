using UnityEngine;
using Wizard;
using Wizard.Battle.Phase;
using Wizard.Battle.Player.ClassCharacter;
using Wizard.Battle.Resource;
using Wizard.Battle.UI;
using Wizard.Battle.View.Vfx;
using Wizard.BattleMgr;

/// <summary>
/// The current battle (GameMgr.SetBattleMgr), started by the Battle view: builds both sides from
/// the server's battle data, sets up their cards, then runs the player's turns (main phase vfx,
/// turn timer) and the AI's. Its contents creator picks the variants.
/// </summary>
public abstract class BattleManagerBase
{
    private TurnEndTimeController _turnEndTimeController;
    private float _turnTime;

    public BattleMgrContentsCreator ContentsCreator { get; private set; }
    public BattlePlayer BattlePlayer { get; private set; }
    public BattlePlayer BattleEnemy { get; private set; }
    public MainPhase MainPhase { get; private set; }
    public InputMgr TouchControl { get; private set; }
    public VfxMgr VfxMgr { get; private set; }
    public BattleResourceMgr BattleResourceMgr { get; private set; }
    public RegisterActionManager RegisterActionManager { get; private set; }
    public Prediction Prediction { get; private set; }

    /// <summary>The Battle view the battle runs in.</summary>
    public BattleUI UI { get; private set; }

    protected BattleManagerBase(BattleMgrContentsCreator contentsCreator)
    {
        ContentsCreator = contentsCreator;
    }

    public static BattleManagerBase GetIns()
    {
        return GameMgr.GetIns().GetBattleMgr();
    }

    public BattlePlayer GetOpponent(BattleCardBase card)
    {
        return card.IsPlayer ? BattleEnemy : BattlePlayer;
    }

    public void StartBattle(BattleUI ui)
    {
        UI = ui;
        var data = new NetworkBattleData();
        ui.StartCoroutine(Cute.Toolbox.NetworkManager.Connect(data, result => Setup(data)));
    }

    private void Setup(NetworkBattleData data)
    {
        VfxMgr = new VfxMgr();
        BattleResourceMgr = new BattleResourceMgr();
        RegisterActionManager = new RegisterActionManager();
        TouchControl = new InputMgr(this);
        Prediction = new Prediction(this);
        BattlePlayer = new BattlePlayer(true, data.Player, UI.PlayerView, 1);
        BattleEnemy = new BattlePlayer(false, data.Enemy, UI.EnemyView, BattlePlayer.Cards.Count + 1);
        GameMgr.GetIns().GetDataMgr().SetBattleCharacters(data.Player, data.Enemy);
        BattlePlayer.ClassCharacter = CreateClassCharacter(true);
        BattleEnemy.ClassCharacter = CreateClassCharacter(false);
        NetworkBattleSetupCardEvent setupCardEvent = ContentsCreator.CreateSetupCardEvent(this, RegisterActionManager, data);
        setupCardEvent.Setup();
        MainPhase = ContentsCreator.CreateMainPhase(this, new BattleLogManager(UI.LogWindow));
        _turnEndTimeController = ContentsCreator.CreateTurnEndTimeController(this, BattlePlayer, UI.TurnEndButton);
        _turnTime = data.TurnTime;
        Debug.Log("Battle: " + MainPhase.GetType().Name + ", " + _turnEndTimeController.GetType().Name + ", "
            + setupCardEvent.GetType().Name + " (card actions set up: " + RegisterActionManager.Count + ")");
        StartTurn();
    }

    private void StartTurn()
    {
        BattlePlayer.Cards.ForEach(card => card.CanAttack = true);
        VfxMgr.RegisterImmediateVfx(MainPhase.Start());
        _turnEndTimeController.StartTurn(_turnTime);
    }

    /// <summary>Ends the player's turn; the AI's turn (a watched battle's turns never end here) reads its virtual field.</summary>
    public void TurnEnd()
    {
        Debug.Log("Turn end; AI turn");
        foreach (AIVirtualCard card in new AIVirtualField(this).Cards)
        {
            Debug.Log("AI copy: " + card);
        }
        StartTurn();
    }

    public void Update()
    {
        if (VfxMgr == null)
        {
            return;
        }
        VfxMgr.Update();
        _turnEndTimeController.Update();
    }

    /// <summary>True while a broken-off battle is replayed from its record: the leaders neither move nor change face.</summary>
    public bool IsRecovery { get; protected set; }
    public GameObject Battle3DContainer { get { return UI.Battle3DContainer; } }
    public GameObject BtlUIContainer { get { return UI.BtlUIContainer; } }
    public SBattleLoad SBattleLoad { get { return UI.GetComponent<SBattleLoad>(); } }

    /// <summary>Makes a side's leader (high-rank or normal by its skin), loads it and shows it.</summary>
    private PlayerClassCharacter CreateClassCharacter(bool isPlayer)
    {
        var classCharacter = new PlayerClassCharacter(isPlayer);
        VfxMgr.RegisterImmediateVfx(SequentialVfxPlayer.Create(classCharacter._class.CreateLoadResouceVfx(),
            InstantVfx.Create(() => classCharacter._class.GameObject.SetActive(true))));
        return classCharacter;
    }

    /// <summary>
    /// An attack reaches the leaders: the attacking side's plays its attack out of its frame, back when
    /// the motion has played; the attacked side's plays its damage and changes face. A high-rank
    /// leader plays the evolve variants.
    /// </summary>
    public void PlayClassAttack(BattlePlayer attackingSide, BattlePlayer attackedSide)
    {
        PlayerClassCharacter attacking = attackingSide.ClassCharacter;
        ClassCharacterBase attacked = attackedSide.ClassCharacter._class;
        attacking.OutFrame();
        attacking._class.PlayMotion(attacking._class is HighRankSpineClassCharacter ? ClassCharaPrm.MotionType.first_attack : ClassCharaPrm.MotionType.attack);
        attacked.PlayMotion(attacked is HighRankSpineClassCharacter ? ClassCharaPrm.MotionType.first_damage : ClassCharaPrm.MotionType.damage);
        attacked.ChangeFace(ClassCharaPrm.FaceType.skin_02);
        VfxMgr.RegisterImmediateVfx(SequentialVfxPlayer.Create(WaitVfx.Create(attacking.GetCurrentClipTime()), InstantVfx.Create(attacking.IntoFrame)));
    }
}
