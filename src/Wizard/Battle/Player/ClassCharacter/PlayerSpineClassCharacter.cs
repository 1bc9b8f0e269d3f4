/*
 * Places the player's normal leader at the bottom of the field and reparents the player's EP panel
 * under its root, so the panel moves with the leader. The other values are player-side constants
 * or lookups of the player's ids.
 */
using UnityEngine;

namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>The player's normal leader, at the bottom, carrying the EP panel.</summary>
    public class PlayerSpineClassCharacter : SpineClassCharacter
    {
        protected override string GetTagName() => "Player";

        protected override void SetUpAnchor(GameObject root)
        {
            // The player's root sits at y -460, below the enemy's 460.
            root.transform.localPosition = new Vector3(0f, -460f, 30);
        }

        protected override void AttachOtherUI(GameObject root)
        {
            // Load calls this right after SetUpAnchor, so the EP panel joins a root that has
            // already been placed.
            BattleManagerBase.GetIns().BattlePlayer.BattleView.EpPanel.transform.parent = root.transform;
        }

        protected override string GetTextureName() => "mt_Encampment_Chara_1";

        /// <summary>
        /// One above the enemy's 41, so the player's emote panel draws over the enemy's where they
        /// overlap.
        /// </summary>
        protected override int GetEmoteLabelDepth() => 42;

        protected override int GetCharaId() => GameMgr.GetIns().GetDataMgr().GetPlayerCharaId();

        public override int GetSkinId() => GameMgr.GetIns().GetDataMgr().GetPlayerSkinId();

        /// <summary>
        /// 3 here, 4 for the enemy; each side uses its own stencil value.
        /// </summary>
        public override int GetStencil() => 3;

        protected override Vector3 GetPosition() => Global.CLASS_BATTLE_POSITION_PLAYER;
    }
}
