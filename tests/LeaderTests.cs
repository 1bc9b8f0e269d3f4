/*
 * Checks the leader characters on the battle screen. Open writes a battle with one card per side
 * and the given skin ids, opens the tutorial battle and waits two seconds. The tests then compare
 * the scene's text dump from Engine.ScreenText, the leader types chosen for each side, and the
 * clips, effects, scales, layers and sorting orders of the skeleton layers as attacks, motions and
 * frame changes play. Near compares vectors within 0.001 because the expected scales are float
 * products. NullClassCharacter is tested on its own, with no battle opened.
 */
using System.IO;
using UnityEngine;
using Wizard.Battle.Player.ClassCharacter;
using Wizard.Battle.Recovery;
using Wizard.Battle.Tutorial;
using Wizard.Battle.View.Vfx;
using Wizard.BattleMgr;
using Xunit;

// Skin 900 is high-rank (front and back layers, evolve effects); skin 100 is a normal one-layer leader.
public class LeaderTests
{
    /// <summary>
    /// 6.4 x 1.003125 = 6.42 and 20.48 x 1.003125 = 20.544, the size each layer returns to after
    /// stepping back into frame.
    /// </summary>
    private static readonly Vector3 DefaultScale = new Vector3(6.4f, 6.4f, 20.48f) * 1.003125f;

    // Opens the tutorial battle the way its entry does, with these skins on the player's and enemy's side.
    private static BattleManagerBase Open(int playerSkin, int enemySkin)
    {
        Engine.Reset();
        string file = Path.GetTempFileName();
        // Slime has life 5, so Goblin's 1 damage never destroys it.
        File.WriteAllText(file, @"{ ""battle/start"": { ""turn_time"": 20,
          ""player"": { ""pp"": 3, ""chara_id"": 1, ""skin_id"": " + playerSkin + @", ""cards"": [ { ""name"": ""Goblin"", ""type"": ""unit"", ""cost"": 1, ""atk"": 1, ""life"": 2, ""place"": ""field"" } ] },
          ""enemy"": { ""pp"": 4, ""chara_id"": 2, ""skin_id"": " + enemySkin + @", ""cards"": [ { ""name"": ""Slime"", ""type"": ""unit"", ""cost"": 1, ""atk"": 1, ""life"": 5, ""place"": ""field"" } ] } } }");
        Server.GameServer.DataFile = file;
        GameMgr.GetIns().IsWatchBattle = false;
        var mgr = new Tutorial3BattleMgr(new WithMulliganTutorialBattleMgrContentsCreator(new NullRecoveryRecordManager()));
        GameMgr.GetIns().SetBattleMgr(mgr);
        UIManager.GetInstance().ChangeViewScene(UIManager.ViewScene.Battle, null);
        // Two seconds is well past the half second during which BattleTests sees taps ignored, so
        // Attack can run at once.
        Engine.Wait(2f);
        return mgr;
    }

    private static void Attack()
    {
        // card_1 is the player's Goblin and card_2 the enemy's Slime, the only card on each side.
        Assert.True(UICamera.Tap("card_1"));
        Engine.Frame();
        Assert.True(UICamera.Tap("card_2"));
        Engine.Frame();
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
    }

    [Fact]
    public void LeadersLoadWithFrameShieldLifeAndTheirLayersAndShowWhenTheBattleStarts()
    {
        BattleManagerBase mgr = Open(900, 100);
        var player = (HighRankSpineClassCharacter)mgr.BattlePlayer.ClassCharacter._class;
        string screen = Engine.ScreenText();
        // The dump shows the 900 player leader with a mask and front and back layers, and the 100
        // enemy with one layer, all idle in skin_01.
        Assert.Contains("ClassObj\n              Class  [01]\n                Outside  [01]\n              Shield  [tx_Encampment_Shield]\n                LifePoolIcon\n                  LifeLabel  [\"20\"]\n              SpineMask  [tx_Encampment_900_mask]\n              front(Clone)\n                AnimationTransform  [skin skin_01]  [clip idle]", screen);
        Assert.Contains("back(Clone)\n                AnimationTransform  [skin skin_01]  [clip idle]", screen);
        Assert.Contains("SpineMask  [tx_encampment_mask]\n              100(Clone)\n                AnimationTransform  [skin skin_01]  [clip idle]", screen);
        // Leader objects are tagged by side, the player's leader shares the EP panel's parent, and
        // BtlUIContainer has four children, the first holding a Scale panel at depth 42.
        Assert.Equal(new[] { "Player", "Enemy" }, new[] { player.GameObject.tag, mgr.BattleEnemy.ClassCharacter._class.GameObject.tag });
        Assert.Same(player.GameObject.transform.parent, mgr.BattlePlayer.BattleView.EpPanel.transform.parent);
        Assert.Empty(Engine.FindActive("EmotionMessage"));
        Assert.Equal(42, GameObject.Find("BtlUIContainer").transform.GetChild(0).Find("Scale").GetComponent<UIPanel>().depth);
        Assert.Equal(4, GameObject.Find("BtlUIContainer").transform.childCount);
    }

    [Fact]
    public void TheSkinDecidesEachSidesLeader()
    {
        BattleManagerBase mgr = Open(900, 100);
        Assert.Equal("PlayerHighRankSpineClassCharacter", mgr.BattlePlayer.ClassCharacter._class.GetType().Name);
        Assert.Equal("EnemySpineClassCharacter", mgr.BattleEnemy.ClassCharacter._class.GetType().Name);
        // Only the skin decides high rank, while the side sets the Player or Enemy prefix, as
        // swapping 900 and 100 shows.
        mgr = Open(100, 900);
        Assert.Equal("PlayerSpineClassCharacter", mgr.BattlePlayer.ClassCharacter._class.GetType().Name);
        Assert.Equal("EnemyHighRankSpineClassCharacter", mgr.BattleEnemy.ClassCharacter._class.GetType().Name);
    }

    [Fact]
    public void AnAttackPlaysTheLeadersMotionsAndFacesWithTheHighRankEffectsOnTheirBones()
    {
        BattleManagerBase mgr = Open(900, 100);
        var player = (HighRankSpineClassCharacter)mgr.BattlePlayer.ClassCharacter._class;
        Attack();
        // The attack puts both player layers into first_attack, with the aura on the front one,
        // and the enemy into damage with face skin_02.
        Assert.Contains("front(Clone)\n                AnimationTransform  [skin skin_01]  [clip first_attack]\n                eff_class_900_aura(Clone)  [playing]", Engine.ScreenText());
        Assert.Contains("back(Clone)\n                AnimationTransform  [skin skin_01]  [clip first_attack]", Engine.ScreenText());
        Assert.Contains("100(Clone)\n                AnimationTransform  [skin skin_02]  [clip damage]", Engine.ScreenText());
        Assert.Empty(Engine.FindActive("eff_class_900_hand(Clone)"));
        Engine.Wait(0.3f);
        // The hand effect appears only after 0.3 seconds, at the world point
        // BoneWorldToGlobalPosConsiderRotate gives for the front skeleton's hand bone, on layer
        // 18. Two seconds later the effect, the alternate face and the attack clip are gone.
        GameObject hand = Engine.FindActive("eff_class_900_hand(Clone)")[0];
        Transform spine = player._frontSpineObject._spineObject.transform;
        Spine.Bone bone = player._frontSpineObject._skeletonMecanim.Skeleton.FindBone("hand");
        Near(HighRankSpineClassCharacter.BoneWorldToGlobalPosConsiderRotate(bone, spine, spine.lossyScale), hand.transform.position);
        Assert.Equal(18, hand.layer);
        Engine.Wait(2f);
        Assert.Empty(Engine.FindActive("eff_class_900_hand(Clone)"));
        Assert.DoesNotContain("skin_02", Engine.ScreenText());
        Assert.DoesNotContain("first_attack", Engine.ScreenText());
        Assert.Empty(Engine.FindActive("SpineMaskOut"));
    }

    [Fact]
    public void OnlyTheEvolveMotionsPlayDirectlyWithTheSkinsEffects()
    {
        Assert.All(new[] { ClassCharaPrm.MotionType.extra, ClassCharaPrm.MotionType.first_attack, ClassCharaPrm.MotionType.first_magic, ClassCharaPrm.MotionType.first_damage },
            m => Assert.True(HighRankSpineClassCharacter.IsEvolveMotion(m)));
        Assert.False(HighRankSpineClassCharacter.IsEvolveMotion(ClassCharaPrm.MotionType.attack));
        BattleManagerBase mgr = Open(100, 900);
        var enemy = (HighRankSpineClassCharacter)mgr.BattleEnemy.ClassCharacter._class;
        // attack is not an evolve motion, so the 900 enemy plays it on its back layer without the
        // aura. first_damage is one, so a frame later GetMotion already returns it and a single
        // aura appears.
        enemy.PlayMotion(ClassCharaPrm.MotionType.attack);
        Engine.Wait(0.5f);
        Assert.True(enemy.GetCurrentClipIsName(ClassCharaPrm.MotionType.attack));
        Assert.True(enemy._backSpineObject._animator.GetCurrentAnimatorStateInfo(0).IsName("attack"));
        Assert.Empty(Engine.FindActive("eff_class_900_aura(Clone)"));
        enemy.PlayMotion(ClassCharaPrm.MotionType.first_damage);
        Engine.Frame();
        Assert.Equal(ClassCharaPrm.MotionType.first_damage, enemy.GetMotion());
        Assert.True(enemy._backSpineObject._animator.GetCurrentAnimatorStateInfo(0).IsName("first_damage"));
        Assert.Single(Engine.FindActive("eff_class_900_aura(Clone)"));

        // Without the front layer the back one still plays the evolve motion and its effects.
        Engine.Wait(2f);
        enemy._frontSpineObject.Clear();
        enemy.PlayMotion(ClassCharaPrm.MotionType.first_attack);
        Engine.Wait(0.5f);
        Assert.True(enemy._backSpineObject._animator.GetCurrentAnimatorStateInfo(0).IsName("first_attack"));
        Assert.Single(Engine.FindActive("eff_class_900_hand(Clone)"));
    }

    [Fact]
    public void LayersKeepTheirScaleAndSortingOrdersAndStepOutOfFrameAndBack()
    {
        BattleManagerBase mgr = Open(900, 100);
        var player = (HighRankSpineClassCharacter)mgr.BattlePlayer.ClassCharacter._class;
        SpineObject front = player._frontSpineObject, back = player._backSpineObject;
        // Front layers sort at -2 and back layers at -10, for both mesh and mask sprite, and the
        // front mesh's material has stencil 3.
        Assert.Equal(new[] { -2, -10, -2, -10 }, new[] { front._skeletonMecanim.GetComponent<MeshRenderer>().sortingOrder,
            back._skeletonMecanim.GetComponent<MeshRenderer>().sortingOrder, front._maskSprite.sortingOrder, back._maskSprite.sortingOrder });
        Near(DefaultScale, front._spineObject.transform.localScale);
        Assert.Equal(3, front._skeletonMecanim.GetComponent<MeshRenderer>().material.GetInt("_Stencil"));

        mgr.BattlePlayer.ClassCharacter.OutFrame();
        Engine.Wait(0.1f);
        // Out of frame, the high-rank layers scale to 5.8 x 1.003125 = 5.818125 by 6.5 x 1.003125
        // = 6.5203125 with z unchanged, move to layer 18 and show two SpineMaskOut objects. Back
        // in frame they return to DefaultScale and layer 16.
        Near(new Vector3(5.8f, 6.5f, 20.48f) * 1.003125f, front._spineObject.transform.localScale);
        Assert.Equal(new[] { 18, 18 }, new[] { front._spineObject.layer, back._skeletonMecanim.gameObject.layer });
        Assert.Equal(2, Engine.FindActive("SpineMaskOut").Count);
        mgr.BattlePlayer.ClassCharacter.IntoFrame();
        Engine.Wait(0.4f);
        Near(DefaultScale, back._spineObject.transform.localScale);
        Assert.Equal(new[] { 16, 16 }, new[] { front._spineObject.layer, back._skeletonMecanim.gameObject.layer });
        Assert.Empty(Engine.FindActive("SpineMaskOut"));

        var enemy = (SpineClassCharacter)mgr.BattleEnemy.ClassCharacter._class;
        Transform spine = enemy._spineObject._spineObject.transform;
        enemy.OutFrame();
        Engine.Wait(0.4f);
        // The one-layer enemy instead moves to (3, 2, -6), grows to 1.3 x DefaultScale (6.42 x 1.3
        // = 8.346 across), sorts at 100 and uses layer 17. Afterwards it returns to
        // GetSpinePosition, sorting -2 and layer 16.
        Near(new Vector3(3f, 2f, -6f), spine.localPosition);
        Near(DefaultScale * 1.3f, spine.localScale);
        Assert.Equal(100, enemy._spineObject._skeletonMecanim.GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(17, spine.gameObject.layer);
        enemy.IntoFrame();
        Engine.Wait(0.4f);
        Near(enemy.GetSpinePosition(), spine.localPosition);
        Assert.Equal(-2, enemy._spineObject._skeletonMecanim.GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(16, spine.gameObject.layer);
    }

    [Fact]
    public void WithAnimationOffNothingMovesAndTheFaceIsReset()
    {
        BattleManagerBase mgr = Open(100, 900);
        var player = mgr.BattlePlayer.ClassCharacter;
        player._class.ChangeFace(ClassCharaPrm.FaceType.skin_02);
        Engine.Frame();
        player._class.SetAnimationEnable(false);
        player._class.PlayMotion(ClassCharaPrm.MotionType.attack);
        player.OutFrame();
        Engine.Wait(0.4f);
        // With animation disabled, the face set earlier is back to skin_01, the attack never
        // starts, idle stays stopped and OutFrame shows no mask. The clip time reads 2 until
        // ClearSpineObject removes the layer, then 0.
        Assert.Contains("100(Clone)\n                AnimationTransform  [skin skin_01]  [clip idle (stopped)]", Engine.ScreenText());
        Assert.Empty(Engine.FindActive("SpineMaskOut"));
        Assert.True(player.GetCurrentClipIsName(ClassCharaPrm.MotionType.idle));
        Assert.Equal(2f, player.GetCurrentClipTime());
        player.ClearSpineObject();
        Engine.Frame();
        Assert.Empty(Engine.FindActive("100(Clone)"));
        Assert.Equal(0f, player.GetCurrentClipTime());
    }

    [Fact]
    public void NoLeaderAnswersEveryCallWithNothingToDo()
    {
        var none = new NullClassCharacter();
        // Every call answers with null, the shared NullVfx instance or idle, and PlayMotion leaves
        // the motion at idle.
        Assert.Null(none.GameObject);
        Assert.Same(NullVfx.GetInstance(), none.CreateLoadResouceVfx());
        Assert.Same(NullVfx.GetInstance(), none.PlayVoice("v", true));
        none.PlayMotion(ClassCharaPrm.MotionType.attack);
        Assert.Equal(ClassCharaPrm.MotionType.idle, none.GetMotion());
        Assert.False(none.IsAnimationEnable());
    }
}
