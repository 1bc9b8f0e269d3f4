/*
 * Shared code for a normal leader. Load builds it under the battle's 3D container. It clones the
 * class mesh, places and tags it, sets up the panel and shield materials and the life label, loads
 * the spine for the skin id, and creates the two message labels hidden. The leader is then left
 * hidden. Once loaded, motions go through the spine's animator as triggers named after the motion.
 * A coroutine resets the face near the end of the clip. Faces and the frame moves go through the
 * SpineObject. The recovery flag and _isAnimation can turn motions and faces into no-ops.
 */
using System.Collections;
using UnityEngine;
using Wizard.Battle.View.Vfx;
using AssetLoadPathType = Cute.ResourcesManager.AssetLoadPathType;

namespace Wizard.Battle.Player.ClassCharacter
{
    /// <summary>
    /// A normal (not high-rank) leader: its frame, shield and life, and one spine layer that plays the
    /// motions by trigger and steps out of the frame. Subclasses supply the side.
    /// </summary>
    public abstract class SpineClassCharacter : ClassCharacterBase
    {
        /// <summary>
        /// Null until Load runs; ClearSpineObject checks for that, while the other calls expect
        /// Load to have run.
        /// </summary>
        public SpineObject _spineObject;
        /// <summary>
        /// The last motion PlayMotion actually triggered; calls it skips leave this unchanged.
        /// </summary>
        private ClassCharaPrm.MotionType _currentMotion = ClassCharaPrm.MotionType.idle;

        /// <summary>
        /// Resolves the name to a path for the asset type, then loads the asset as T.
        /// </summary>
        private static T LoadAsset<T>(string name, AssetLoadPathType type) where T : Object
        {
            return Cute.Toolbox.ResourcesManager.LoadObject<T>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(name, type));
        }

        /// <summary>Builds the leader under the 3D battle container, hidden until the battle shows it.</summary>
        private void Load()
        {
            var battle = BattleManagerBase.GetIns();
            var prefabMgr = GameMgr.GetIns().GetPrefabMgr();
            var prm = GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(this.GetCharaId());
            var root = NGUITools.AddChild(battle.Battle3DContainer);
            root.name = "ClassCharacterRoot";
            // SetUpAnchor must run before AttachOtherUI, so any reparented UI joins a root that is
            // already placed.
            this.SetUpAnchor(root);
            this.AttachOtherUI(root);
            this.GameObject = prefabMgr.CloneObjectToParent(
                new ClassCardCreator(LoadAsset<GameObject>(prm.path, AssetLoadPathType.ClassCharaMesh)).LoadRootObject(), root);
            this.GameObject.tag = this.GetTagName();
            this.GameObject.transform.localPosition = this.GetPosition();
            // Taken after placement, so this is the world position the default MessagePosition
            // returns.
            this._initPosition = this.GameObject.transform.position;

            var classObj = this.GameObject.transform.Find("ClassObj");
            // z is 80 / 3.2 = 25, a thinner scale than x and y.
            classObj.localScale = new Vector3(80, 80, 80.0f / 3.2f);
            var classMesh = classObj.Find("Class");
            classMesh.localRotation = this.ConvertBackPanelRotation(classMesh.localRotation);
            var material = LoadAsset<Material>(this.GetTextureName(), AssetLoadPathType.ClassCharaMaterial);
            // The colour id is formatted to two digits, so 3 loads the texture named "03".
            material.mainTexture = LoadAsset<Texture>(prm.ClassColorId.ToString("00"), AssetLoadPathType.ClassCharaEncampment);
            CardCreatorBase.SetupClassMaterialToCenterCharacterMesh(classMesh.GetComponent<MeshRenderer>(),
                classMesh.GetChild(0).GetComponent<MeshRenderer>(), material, null);

            var shield = classObj.Find("Shield");
            var shieldRenderer = shield.GetComponent<MeshRenderer>();
            shieldRenderer.sharedMaterial = LoadAsset<Material>("mt_Encampment_Shield", AssetLoadPathType.ClassCharaMaterial);
            shieldRenderer.sharedMaterial.mainTexture = LoadAsset<Texture>("tx_Encampment_Shield", AssetLoadPathType.ClassCharaTexture);
            shield.localPosition = this.GetShieldPosition();
            shield.gameObject.SetActive(true);
            var life = prefabMgr.CloneObjectToParent(battle.SBattleLoad.LifePoolIcon, shield.gameObject);
            life.transform.localPosition = this.GetLifeIconPosition();
            var cardTemplate = this.GameObject.AddComponent<CardTemplate>();
            cardTemplate.CardWrapObjTemp = classObj.gameObject;
            cardTemplate.LifeLabelTemp = life.transform.Find("LifeLabel").GetComponent<UILabel>();
            // The life label starts from the Life of card parameter id 0.
            cardTemplate.LifeLabelTemp.text = CardMaster.GetInstanceForBattle().GetCardParameterFromId(0).Life.ToString();

            this._spineObject = new SpineObject();
            // The skin id is passed as text; the spine is built under ClassObj.
            this._spineObject.LoadAndSet(this.GetSkinId().ToString(), this, classObj);

            prefabMgr.Load("UI/Battle/EmotionMessage");
            _emotionLabel = NGUITools.AddChild(battle.BtlUIContainer, prefabMgr.Get("UI/Battle/EmotionMessage"));
            _emotionLabel.transform.Find("Scale").GetComponent<UIPanel>().depth = this.GetEmoteLabelDepth();
            // Both message labels start hidden; other code shows them later.
            _emotionLabel.SetActive(false);
            prefabMgr.Load("UI/Battle/EnvironmentMessage");
            _enviromentLabel = NGUITools.AddChild(battle.BtlUIContainer, prefabMgr.Get("UI/Battle/EnvironmentMessage"));
            _enviromentLabel.SetActive(false);
            // The leader stays hidden until the battle activates it.
            this.GameObject.SetActive(false);
        }

        /// <summary>
        /// Load runs when the vfx is played, not when it is created.
        /// </summary>
        public override VfxBase CreateLoadResouceVfx() => InstantVfx.Create(this.Load);

        public override void ClearSpineObject()
        {
            if (_spineObject != null) _spineObject.Clear();
        }

        /// <summary>Does nothing during a recovery, with animation off or without an animator.</summary>
        public override void PlayMotion(ClassCharaPrm.MotionType motionType)
        {
            // Also skipped before Load, while _spineObject's animator is missing.
            if (BattleManagerBase.GetIns().IsRecovery || !_isAnimation || _spineObject._animator == null)
            {
                return;
            }
            _currentMotion = motionType;
            // The trigger name is the enum member's name, so each motion needs a trigger of the
            // same name on the animator.
            _spineObject._animator.SetTrigger(motionType.ToString());
            BattleCoroutine.GetInstance().StartCoroutine(this.WaitMotionEnd());
        }

        public override ClassCharaPrm.MotionType GetMotion() => _currentMotion;

        /// <summary>
        /// Unlike PlayMotion, this checks neither recovery nor _isAnimation.
        /// </summary>
        public override void SetTrigger(string triggerName)
        {
            _spineObject._animator.SetTrigger(triggerName);
        }

        /// <summary>The face goes back to skin_01 two frames before the motion ends.</summary>
        public override IEnumerator WaitMotionEnd()
        {
            // Waits one frame before reading the clip length, so the trigger set by PlayMotion has
            // had an animator update. For example, with a 1.5 s clip at 60 fps it then waits about
            // 1.5 − 0.033 = 1.467 s.
            yield return null;
            yield return new WaitForSeconds(this.GetCurrentClipTime() - Time.deltaTime * 2.0f);
            this.ChangeFace(ClassCharaPrm.FaceType.skin_01);
        }

        public override void ChangeFace(ClassCharaPrm.FaceType faceType)
        {
            // This checks the skeleton, not the animator, so a face can change even where motions
            // are skipped.
            if (BattleManagerBase.GetIns().IsRecovery || !_isAnimation || _spineObject._skeletonMecanim == null)
            {
                return;
            }
            BattleCoroutine.GetInstance().StartCoroutine(this.WaitChangeFace(faceType));
        }

        public override IEnumerator WaitChangeFace(ClassCharaPrm.FaceType faceType)
        {
            yield return null;
            // Runs a frame late; the face enum's name is the skin name passed to the spine.
            _spineObject.WaitChangeFace(faceType.ToString());
        }

        public override void OutFrame()
        {
            // While animation is off, the leader stays in its frame; WaitReturnFrame has no such
            // check.
            if (!_isAnimation) return;
            _spineObject.OutFrame(false);
        }

        protected override IEnumerator WaitReturnFrame()
        {
            yield return _spineObject.WaitReturnFrame(this.GetSpinePosition(), false);
        }

        public override void SetAnimationEnable(bool enable)
        {
            _isAnimation = enable;
            // The stored flag is what PlayMotion, ChangeFace and OutFrame check before acting.
            _spineObject.SetAnimationEnable(_isAnimation, enable);
        }

        public override bool IsAnimationEnable() => _isAnimation;

        /// <summary>
        /// Length of the current state on layer 0, or 0 when there is no animator.
        /// </summary>
        public override float GetCurrentClipTime() => _spineObject._animator == null ? 0f : _spineObject._animator.GetCurrentAnimatorStateInfo(0).length;

        /// <summary>
        /// False when there is no animator.
        /// </summary>
        public override bool GetCurrentClipIsName(ClassCharaPrm.MotionType motionType) => _spineObject._animator != null && _spineObject._animator.GetCurrentAnimatorStateInfo(0).IsName(motionType.ToString());

        public override Vector3 GetSpinePosition() => new Vector3(0, -0.02f, -0.17f);

        public override Vector3 GetMaskImagePosition() => new Vector3(0, 0.12f, 0);

        public override Quaternion GetMaskImageRotation() => Quaternion.identity;

        protected override Vector3 GetShieldPosition() => new Vector3(2f, 1.7f, 0f);

        protected override Vector3 GetLifeIconPosition() => new Vector3(0f, 0f, 0.1f);

        protected override Quaternion ConvertBackPanelRotation(Quaternion originalRotation) => originalRotation;

        public override Vector3 ConvertSpineScale(Vector3 originalScale) => originalScale * SpineObject.SPINE_CORRECTION_SCALE;

        /// <summary>One layer: the spine and its mask both draw at -2.</summary>
        public override int GetSpineSortingOrder(bool isBack = false) => -2;

        public override int GetMaskSortingOrder(bool isBack = false) => -2;
    }
}
