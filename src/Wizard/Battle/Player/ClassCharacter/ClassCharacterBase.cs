/*
 * Base for a side's leader drawn as a spine character. It keeps the state that the load step and
 * the motion and face calls share: the world position taken after placement, the animation flag,
 * and the two message labels. Subclasses supply everything else as abstract hooks. The public
 * members are what the battle drives. The protected hooks give per-side values that the loading
 * code reads, such as tag, anchor, texture, shield and life positions, emote depth, chara id and
 * rotation. IntoFrame is the only concrete behaviour: it runs WaitReturnFrame as a battle
 * coroutine.
 */
using System.Collections;
using UnityEngine;
using Wizard.Battle.View.Vfx;

namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>
    /// A side's leader on its spine character: loading, motions, faces, out of its frame and back.
    /// Subclasses supply the side's placement, tags and ids.
    /// </summary>
    public abstract class ClassCharacterBase
    {
        /// <summary>
        /// Null until a subclass's load has run; it is set there.
        /// </summary>
        public GameObject GameObject { get; protected set; }

        /// <summary>
        /// The leader's world position, taken right after it is placed; MessagePosition defaults to
        /// it.
        /// </summary>
        protected Vector3 _initPosition;
        /// <summary>
        /// True by default; SpineClassCharacter's PlayMotion, ChangeFace and OutFrame do nothing
        /// while it is false.
        /// </summary>
        protected bool _isAnimation = true;
        /// <summary>
        /// Message labels that the load step creates hidden under the battle UI container.
        /// </summary>
        protected GameObject _emotionLabel;
        protected GameObject _enviromentLabel;

        /// <summary>Where the leader's messages show.</summary>
        protected virtual Vector3 MessagePosition
        {
            get { return _initPosition; }
        }

        /// <summary>Back into the frame OutFrame took it out of.</summary>
        public void IntoFrame()
        {
            // Returns at once; the return to the frame runs over later frames on BattleCoroutine.
            BattleCoroutine.GetInstance().StartCoroutine(this.WaitReturnFrame());
        }

        /// <summary>
        /// The coroutine IntoFrame starts; subclasses yield on their spine's own return.
        /// </summary>
        protected abstract IEnumerator WaitReturnFrame();
        public abstract VfxBase CreateLoadResouceVfx();
        public abstract void ClearSpineObject();
        public abstract void OutFrame();
        /// <summary>
        /// PlayMotion, ChangeFace and SetTrigger act on the loaded spine, so they need the load vfx
        /// to have run first.
        /// </summary>
        public abstract void PlayMotion(ClassCharaPrm.MotionType motionType);
        public abstract ClassCharaPrm.MotionType GetMotion();
        public abstract void SetTrigger(string triggerName);
        public abstract void ChangeFace(ClassCharaPrm.FaceType faceType);
        public abstract IEnumerator WaitChangeFace(ClassCharaPrm.FaceType faceType);
        public abstract IEnumerator WaitMotionEnd();
        public abstract void SetAnimationEnable(bool enable);
        public abstract bool IsAnimationEnable();
        public abstract float GetCurrentClipTime();
        public abstract bool GetCurrentClipIsName(ClassCharaPrm.MotionType motionType);

        /// <summary>
        /// Per-side hooks that SpineClassCharacter's Load reads while it builds and places the
        /// leader.
        /// </summary>
        protected abstract string GetTagName();
        protected abstract void SetUpAnchor(GameObject root);
        protected abstract void AttachOtherUI(GameObject root);
        protected abstract string GetTextureName();
        protected abstract Vector3 GetShieldPosition();
        protected abstract Vector3 GetLifeIconPosition();
        protected abstract int GetEmoteLabelDepth();
        protected abstract int GetCharaId();
        protected abstract Vector3 GetPosition();
        protected abstract Quaternion ConvertBackPanelRotation(Quaternion originalRotation);
        public abstract Vector3 GetSpinePosition();
        public abstract Vector3 GetMaskImagePosition();
        public abstract Quaternion GetMaskImageRotation();
        public abstract Vector3 ConvertSpineScale(Vector3 originalScale);
        /// <summary>
        /// isBack picks the back layer's order; a one-layer leader can ignore it.
        /// </summary>
        public abstract int GetSpineSortingOrder(bool isBack = false);
        public abstract int GetMaskSortingOrder(bool isBack = false);
        public abstract int GetSkinId();
        public abstract int GetStencil();
    }
}
