/*
 * Gives a normal leader the enemy's values. It places the root at the top and reads the enemy's
 * chara and skin ids. It uses texture, emote depth and stencil values different from the player's,
 * and the shared SpineClassCharacter code does the rest.
 */
using UnityEngine;

namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>The enemy's normal leader, at the top; it has no EP panel.</summary>
    public class EnemySpineClassCharacter : SpineClassCharacter
    {
        protected override string GetTagName() => "Enemy";

        protected override void SetUpAnchor(GameObject root)
        {
            // The enemy's root sits at y 460, opposite the player's -460.
            root.transform.localPosition = new Vector3(0f, 460f, 30);
        }

        /// <summary>
        /// Left empty: nothing else is reparented under the enemy's root.
        /// </summary>
        protected override void AttachOtherUI(GameObject root)
        {
        }

        protected override string GetTextureName() => "mt_Encampment_Chara_2";

        protected override int GetEmoteLabelDepth() => 41;

        /// <summary>
        /// Read by Load when it fetches the chara parameters, so the data manager must already hold
        /// the enemy's id.
        /// </summary>
        protected override int GetCharaId() => GameMgr.GetIns().GetDataMgr().GetEnemyCharaId();

        public override int GetSkinId() => GameMgr.GetIns().GetDataMgr().GetEnemySkinId();

        public override int GetStencil() => 4;

        protected override Vector3 GetPosition() => Global.CLASS_BATTLE_POSITION_ENEMY;
    }
}
