/*
 * Places the enemy's high-rank leader at the top of the battle field and gives it enemy values.
 * Every member is a fixed constant or a lookup of the enemy's chara or skin id, read through the
 * same hooks the base classes call.
 */
using UnityEngine;

namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>The enemy's high-rank leader, at the top: the enemy's ids, tag and stencil, no EP panel.</summary>
    class EnemyHighRankSpineClassCharacter : HighRankSpineClassCharacter
    {
        protected override string GetTagName() => "Enemy";

        protected override void SetUpAnchor(GameObject root)
        {
            // Mirrors the player's anchor at y -460, putting the enemy at the top.
            root.transform.localPosition = new Vector3(0f, 460f, 30);
        }

        /// <summary>
        /// Empty, so no extra UI is reparented under the enemy's root.
        /// </summary>
        protected override void AttachOtherUI(GameObject root)
        {
        }

        public override Vector3 GetSpinePosition() => new Vector3(0, -0.02f, -0.17f);

        protected override string GetTextureName() => "mt_Encampment_Chara_2";

        public override Vector3 GetMaskImagePosition() => new Vector3(0, 0.12f, 0);

        protected override Vector3 GetShieldPosition() => new Vector3(2f, 1.7f, 0f);

        protected override Vector3 GetLifeIconPosition() => new Vector3(0f, 0f, 0.1f);

        public override Quaternion GetMaskImageRotation() => Quaternion.identity;

        /// <summary>
        /// Scales the spine by the shared correction factor, the same way the normal leader does.
        /// </summary>
        public override Vector3 ConvertSpineScale(Vector3 originalScale) => originalScale * SpineObject.SPINE_CORRECTION_SCALE;

        /// <summary>Front and its mask at -2, back and its mask at -10.</summary>
        public override int GetSpineSortingOrder(bool isBack = false) => isBack ? -10 : -2;

        /// <summary>
        /// Matches the spine order for each layer, so a mask draws on the same layer as its spine.
        /// </summary>
        public override int GetMaskSortingOrder(bool isBack = false) => isBack ? -10 : -2;

        protected override int GetEmoteLabelDepth() => 41;

        protected override int GetCharaId() => GameMgr.GetIns().GetDataMgr().GetEnemyCharaId();

        public override int GetSkinId() => GameMgr.GetIns().GetDataMgr().GetEnemySkinId();

        /// <summary>
        /// Differs from the player's stencil of 3, so each side's leader uses its own stencil
        /// value.
        /// </summary>
        public override int GetStencil() => 4;

        protected override Vector3 GetPosition() => Global.CLASS_BATTLE_POSITION_ENEMY;

        /// <summary>
        /// Returns the rotation unchanged, so the back panel keeps the mesh's own orientation.
        /// </summary>
        protected override Quaternion ConvertBackPanelRotation(Quaternion originalRotation) => originalRotation;
    }
}
