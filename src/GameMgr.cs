using UnityEngine;

/// <summary>
/// The game's managers, made once and reached from everywhere through GetIns().
/// </summary>
public class GameMgr : MonoBehaviour
{
    private static GameMgr _instance;

    private readonly DataMgr _dataMgr = new DataMgr();
    private readonly SoundMgr _soundMgr = new SoundMgr();
    private readonly EffectMgr _effectMgr = new EffectMgr();

    /// <summary>True while the player spectates a battle instead of playing it.</summary>
    public bool IsWatchBattle { get; set; }

    public static GameMgr GetIns()
    {
        if (_instance == null)
        {
            var go = new GameObject("GameMgr");
            DontDestroyOnLoad(go);
            _instance = go.AddComponent<GameMgr>();
        }
        return _instance;
    }

    public DataMgr GetDataMgr()
    {
        return _dataMgr;
    }

    public SoundMgr GetSoundMgr()
    {
        return _soundMgr;
    }

    public EffectMgr GetEffectMgr()
    {
        return _effectMgr;
    }

    private BattleManagerBase _battleMgr;

    /// <summary>Sets the battle that the Battle view starts.</summary>
    public void SetBattleMgr(BattleManagerBase battleMgr)
    {
        _battleMgr = battleMgr;
    }

    public BattleManagerBase GetBattleMgr()
    {
        return _battleMgr;
    }

    private readonly PrefabMgr _prefabMgr = new PrefabMgr();

    public PrefabMgr GetPrefabMgr()
    {
        return _prefabMgr;
    }
}
