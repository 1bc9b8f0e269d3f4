/*
 * Supplies the player-side values that the high-rank base class reads while loading: the tag,
 * anchor layout, positions, rotations, sorting orders, label depth, material name and the player's
 * chara and skin ids. Load calls SetUpAnchor and AttachOtherUI right after the root object is
 * created, before the character's own objects are placed.
 */
using UnityEngine;

namespace Wizard.Battle.Player.ClassCharacter
{
    class PlayerHighRankSpineClassCharacter : HighRankSpineClassCharacter
    {
        /// <summary>
        /// Root local position and the bottom and top anchor offsets used by SetUpAnchor.
        /// </summary>
        protected readonly Vector3 WIDGET_POSITION = new Vector3(0f, -460f, 30);
        protected readonly int WIDGET_OFFSET_BOTTOM = 71;
        protected readonly int WIDGET_OFFSET_TOP = 171;

        protected readonly Vector3 PP_PANEL_POSITION = new Vector3(0f, -34.22f, -29.25f);

        public PlayerHighRankSpineClassCharacter() : base()
        {
        }

        protected override string GetTagName()
        {
            return "Player";
        }

        protected override void SetUpAnchor(GameObject root)
        {
            root.transform.localPosition = this.WIDGET_POSITION;
            var widget = root.AddComponent<UIWidget>();
            // Both anchors target Battle3DContainer with relative 0, so each edge sits at its
            // absolute offset from the target's bottom edge. The bottom is at 71 and the top at
            // 171, a span of 100 units.
            widget.bottomAnchor.relative = 0f;
            widget.bottomAnchor.absolute = this.WIDGET_OFFSET_BOTTOM;
            var topAnchorTarget = BattleManagerBase.GetIns().Battle3DContainer.transform;
            widget.bottomAnchor.target = topAnchorTarget;
            widget.topAnchor.target = topAnchorTarget;
            widget.topAnchor.relative = 0f;
            widget.topAnchor.absolute = this.WIDGET_OFFSET_TOP;
        }

        protected override void AttachOtherUI(GameObject root)
        {
            // Moves the EP panel under the new root so it follows the character's anchor.
            BattleManagerBase.GetIns().BattlePlayer.BattleView.EpPanel.transform.parent = root.transform;
        }

        public override UnityEngine.Vector3 GetSpinePosition()
        {
            return new Vector3(0, -0.02f, -0.17f);
        }

        protected override string GetTextureName()
        {
            // Name of the class material that Load loads before giving it the class colour
            // texture.
            return "mt_Encampment_Chara_1";
        }

        public override UnityEngine.Vector3 GetMaskImagePosition()
        {
            return new Vector3(0, 0.12f, 0);
        }

        protected override UnityEngine.Vector3 GetShieldPosition()
        {
            // Load uses this as the shield's local position and then parents the life icon to the
            // shield.
            return new Vector3(2f, 1.7f, 0f);
        }

        protected override UnityEngine.Vector3 GetLifeIconPosition()
        {
            return new Vector3(0f, 0f, 0.1f);
        }

        public override Quaternion GetMaskImageRotation()
        {
            return Quaternion.identity;
        }

        public override UnityEngine.Vector3 ConvertSpineScale(UnityEngine.Vector3 originalScale)
        {
            return originalScale * SpineObject.SPINE_CORRECTION_SCALE;
        }

        public override int GetSpineSortingOrder(bool isBack = false)
        {
            // The back value, -10, is below the front value, -2; GetMaskSortingOrder returns the
            // same pair.
            if (!isBack)
            {
                return -2;
            }
            else
            {
                return -10;
            }
        }

        public override int GetMaskSortingOrder(bool isBack = false)
        {
            if (!isBack)
            {
                return -2;
            }
            else
            {
                return -10;
            }
        }

        protected override int GetEmoteLabelDepth()
        {
            // Load applies this as the emotion label's panel depth.
            return 42;
        }

        protected override int GetCharaId()
        {
            // Both ids come from the data manager, and Load builds asset names from the skin id.
            return GameMgr.GetIns().GetDataMgr().GetPlayerCharaId();
        }

        public override int GetSkinId()
        {
            return GameMgr.GetIns().GetDataMgr().GetPlayerSkinId();
        }

        public override int GetStencil()
        {
            return 3;
        }

        protected override Vector3 GetPosition()
        {
            return Global.CLASS_BATTLE_POSITION_PLAYER;
        }

        /// <summary>
        /// Keeps the prefab's rotation; Load applies whatever this returns to the back panel.
        /// </summary>
        protected override Quaternion ConvertBackPanelRotation(Quaternion originalRotation)
        {
            return originalRotation;
        }
    }
}
