/*
 * Builds and drives a battle class character drawn by two Spine skeletons, a front one and a back
 * one, which are loaded together and given the same animator commands. Load runs when the vfx from
 * CreateLoadResouceVfx plays. It builds the encampment meshes, shield, frame mask, life icon and
 * message labels under the battle containers, creates both spine objects and reads the skin's
 * evolve effect list, so members that touch the spine objects need it to have run first.
 * PlayMotion triggers a motion on both animators. For the four evolve motions it instead plays the
 * state directly and spawns the skin's effects as a vfx sequence, which can make them follow a
 * bone of the front skeleton through TrackTarget. Subclasses supply the side-specific tags,
 * positions, ids and UI hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Cute.Toolbox;
using UnityEngine;
using Spine;
using Spine.Unity;
using Spine.Unity.Modules;
using Wizard.Battle.Resource;
using Wizard.Battle.View.Message;
using Wizard.Battle.View.Vfx;
using AssetLoadPathType = Cute.ResourcesManager.AssetLoadPathType;

namespace Wizard.Battle.Player.ClassCharacter
{
    public abstract class HighRankSpineClassCharacter : ClassCharacterBase
    {
        /// <summary>
        /// Fractions of the screen size that MessagePosition turns into a point: 0.5 is the
        /// horizontal centre and 0.05 is 5% up from the bottom.
        /// </summary>
        protected readonly float ScreenWidthFraction = 0.5f;
        protected readonly float ScreenHeightFraction = 0.05f;

        /// <summary>
        /// Both spine objects are created only by Load, and ClearSpineObject is the only member
        /// here that checks them for null.
        /// </summary>
        public SpineObject _backSpineObject;
        public SpineObject _frontSpineObject;
        /// <summary>
        /// Last motion accepted by PlayMotion and reported by GetMotion; it starts at idle.
        /// </summary>
        private ClassCharaPrm.MotionType _currentMotion;

        private const string EFFECT_FILE_PATH = "Effect/Effects/";

        /// <summary>
        /// Effects spawned by evolve motions; the list stays empty unless Load finds a master entry
        /// for the skin.
        /// </summary>
        public List<HighRankEffectInfo> EvolveEffects;

        public HighRankSpineClassCharacter()
        {
            EvolveEffects = new List<HighRankEffectInfo>();
            _currentMotion = ClassCharaPrm.MotionType.idle;
        }

        protected override Vector3 MessagePosition
        {
            get
            {
                // Example: on a 1920x1080 screen the point is (960, 54) in pixels, turned into
                // world space by the UI camera at depth 0.
                return UIManager.GetInstance().getCamera().ScreenToWorldPoint(new Vector3(
                    Screen.width * this.ScreenWidthFraction,
                    Screen.height * this.ScreenHeightFraction,
                    0));
            }
        }

        public static Vector3 BoneWorldToGlobalPosConsiderRotate(Bone _bone, Transform _position, Vector3 _lossyScale)
        {
            // Scales the bone's skeleton-space position and the transform's local position by
            // lossy scale and subtracts the latter. It then rotates the difference by the
            // transform's rotation and adds the transform's world position. Example: with no
            // rotation, position (10,0,0), local position (4,0,0), bone (2,3) and both lossy
            // scales (0.5,0.5,1), the difference is (1,1.5,0) minus (2,0,0) = (-1,1.5,0), giving
            // (9,1.5,0).
            return _position.position + Quaternion.Euler(_position.eulerAngles) *
                   (Vector3.Scale(new Vector3(_bone.WorldX, _bone.WorldY, 0), _lossyScale) -
                    Vector3.Scale(_position.localPosition, _position.lossyScale));
        }

        public IEnumerator TrackTarget(bool isFront, GameObject effect, Vector3 absolutePosition, bool _followX = true,
            bool _followY = true, Bone bone = null, bool trackRotation = false, Transform trackScale = null,
            float _coefficient = 1f)
        {
            // The skeleton is chosen once, and the loop keeps using it for its whole life.
            var spine = isFront ? _frontSpineObject._spineObject : _backSpineObject._spineObject;
            var target = effect.transform;
            // Captured before the loop so each frame's scale starts from the original value and
            // does not compound.
            var baseLocalScale = target.localScale;
            while (true)
            {
                // Ends the coroutine once the character, the skeleton object or the effect
                // compares equal to null, for example after being destroyed.
                if (this == null || spine == null || target == null)
                {
                    yield break;
                }

                // With both axes followed, the whole position, z included, is replaced; the other
                // branches keep the current value on the axis that is not followed.
                if (_followX && _followY)
                {
                    target.position = BoneWorldToGlobalPosConsiderRotate(bone, spine.transform, spine.transform.lossyScale);
                }
                else if (!_followX)
                {
                    var positions = target.position;
                    positions.y = BoneWorldToGlobalPosConsiderRotate(bone, spine.transform, spine.transform.lossyScale).y;
                    target.position = positions;
                }
                else if (!_followY)
                {
                    var positions = target.position;
                    positions.x = BoneWorldToGlobalPosConsiderRotate(bone, spine.transform, spine.transform.lossyScale).x;
                    target.position = positions;
                }

                if (trackRotation && bone != null)
                {
                    // Each negative scale mirrors the result once, so the sign is -1 when an odd
                    // number of the three scales is negative. Example: only Skeleton.ScaleX
                    // negative and a bone rotation of 30 gives z = -30, while two negatives cancel
                    // back to 30.
                    var rotationSign = bone.Skeleton.ScaleX < 0 ^ bone.Skeleton.ScaleY < 0 ^ spine.transform.localScale.x < 0
                        ? -1
                        : 1;
                    // The x and y rotation are kept; only z follows the bone.
                    var rotate = target.localRotation.eulerAngles;
                    target.localRotation = Quaternion.Euler(rotate.x, rotate.y,
                        bone.WorldRotationX * rotationSign);
                }

                if (trackScale != null)
                {
                    // Example: base scale (1,1,1), coefficient 2 and a tracked local scale
                    // (0.5,0.5,1) give (1,1,2).
                    target.localScale = baseLocalScale * _coefficient;
                    target.localScale = Vector3.Scale(target.localScale, trackScale.localScale);
                }

                // Runs once per frame until the exit check above fires.
                yield return null;
            }
        }

        /// <summary>
        /// PlayMotion plays these four motions directly and spawns the evolve effects for them,
        /// instead of setting a trigger.
        /// </summary>
        public static bool IsEvolveMotion(ClassCharaPrm.MotionType motionType)
        {
            if (motionType == ClassCharaPrm.MotionType.extra ||
                motionType == ClassCharaPrm.MotionType.first_attack ||
                motionType == ClassCharaPrm.MotionType.first_magic ||
                motionType == ClassCharaPrm.MotionType.first_damage)
            {
                return true;
            }

            return false;
        }

        public override void PlayMotion(ClassCharaPrm.MotionType motionType)
        {
            // Nothing plays while the battle is recovering, and _currentMotion is left unchanged.
            if (BattleManagerBase.GetIns() != null && BattleManagerBase.GetIns().IsRecovery)
            {
                return;
            }

            // Also does nothing when animation is disabled or neither skeleton has an animator.
            if (!_isAnimation || (_frontSpineObject._animator == null && _backSpineObject._animator == null))
            {
                return;
            }

            // Recorded before any playback, so GetMotion reports it at once.
            _currentMotion = motionType;
            var isEvolve = IsEvolveMotion(motionType);
            // Ordinary motions go through the animator trigger named after the enum value; evolve
            // motions skip the trigger and are played directly below.
            if (_frontSpineObject._animator != null && !isEvolve)
            {
                _frontSpineObject._animator.SetTrigger(motionType.ToString());
            }

            if (_backSpineObject._animator != null && !isEvolve)
            {
                _backSpineObject._animator.SetTrigger(motionType.ToString());
            }

            // Started for every accepted motion; it waits out the new clip and then resets the
            // face to skin_01.
            BattleCoroutine.GetInstance().StartCoroutine(this.WaitMotionEnd());

            // 1stスキンの進化演出(通常攻撃、スキル、被ダメ)
            if (isEvolve)
            {
                // One frame's duration of the current front clip (the back one's when the front has
                // no animator), passed to Play as its normalized start time.
                var frameTime = 1f / (_frontSpineObject._animator != null ? _frontSpineObject._animator : _backSpineObject._animator).GetCurrentAnimatorClipInfo(0)[0].clip.frameRate;
                if (_frontSpineObject._animator != null)
                {
                    // Play jumps straight into the named state on layer 0, without going through a
                    // trigger.
                    _frontSpineObject._animator.Play(motionType.ToString(), 0, frameTime);
                }

                if (_backSpineObject._animator != null)
                {
                    _backSpineObject._animator.Play(motionType.ToString(), 0, frameTime);
                }

                // The outer sequence holds one parallel group in which each effect runs its own
                // sequence, so every effect's delay counts from the same start.
                var seqEvoVfx = SequentialVfxPlayer.Create();
                var parallelEffectVfx = ParallelVfxPlayer.Create();

                // Each effect is set up relative to the front skeleton's transform, or the back
                // one's when the front has none.
                Transform effectTransform = _frontSpineObject._spineObject != null
                    ? _frontSpineObject._spineObject.transform
                    : _backSpineObject._spineObject.transform;
                foreach (var effect in EvolveEffects)
                {
                    // Entries with an empty prefab name are skipped and spawn nothing.
                    if (effect.Prefab != "")
                    {
                        var effectPrefab = ResourcesManager.LoadObject(
                            ResourcesManager.GetAssetTypePath(effect.Prefab,
                                AssetLoadPathType.Effect2D), true, false);

                        // The instance is created and deactivated now; its sequence does the rest
                        // later.
                        var effObject = ((GameObject) UnityEngine.Object.Instantiate(effectPrefab)).AddComponent<EffectBattle>();
                        effObject.gameObject.SetActive(false);

                        var seqEffectVfx = SequentialVfxPlayer.Create();

                        // The shader setup step is added only inside a battle.
                        if (BattleManagerBase.GetIns() != null)
                        {
                            seqEffectVfx.Register(InstantVfx.Create(() =>
                            {
                                GameMgr.GetIns().GetEffectMgr()
                                    .SetUIParticleShader(effObject.gameObject, () => { }, true, false);
                            }));
                        }

                        if (effect.Delay > 0)
                        {
                            // Delay is divided by 30, so it counts frames at 30 per second; a
                            // delay of 15 waits 0.5 seconds.
                            seqEffectVfx.Register(WaitVfx.Create(effect.Delay / 30f));
                        }

                        // The SkinEffectVfx is built inside a callback rather than here, so it is
                        // not constructed while the sequence is being assembled.
                        seqEffectVfx.Register(new DelaySetupVfx(() =>
                        {
                            return new SkinEffectVfx(() => { return effObject; }, effectTransform, effect.Layer);
                        }));

                        // An empty bone name leaves the effect where SkinEffectVfx put it.
                        // Tracking always uses the front skeleton; without one it ends at once.
                        if (effect.TargetBoneName != "")
                        {
                            seqEffectVfx.Register(InstantVfx.Create(() =>
                            {
                                BattleCoroutine.GetInstance().StartCoroutine(this.TrackTarget(true,
                                    effObject.gameObject,
                                    Vector3.zero,
                                    true,
                                    true,
                                    _frontSpineObject._skeletonMecanim != null ? _frontSpineObject._skeletonMecanim.Skeleton.FindBone(effect.TargetBoneName) : null,
                                    false
                                ));
                            }));
                        }

                        // Every effect's sequence joins the same parallel group.
                        parallelEffectVfx.Register(seqEffectVfx);
                    }
                }

                seqEvoVfx.Register(parallelEffectVfx);
                // Outside a battle no VfxMgr runs the sequence, so a coroutine of its own does.
                if (BattleManagerBase.GetIns() != null)
                {
                    BattleManagerBase.GetIns().VfxMgr.RegisterImmediateVfx(seqEvoVfx);
                }
                else
                {
                    BattleCoroutine.GetInstance().StartCoroutine(this.PlayVfx(seqEvoVfx));
                }
            }
        }

        /// <summary>Plays the vfx and updates it once a frame until it ends.</summary>
        private IEnumerator PlayVfx(VfxBase vfx)
        {
            vfx.Play();
            while (!vfx.IsEnd)
            {
                yield return null;
                vfx.Update();
            }
        }

        public override ClassCharaPrm.MotionType GetMotion()
        {
            return _currentMotion;
        }

        private void Load()
        {
            // The mesh prefab path comes from the character parameter record for GetCharaId.
            var creator = new ClassCardCreator(ResourcesManager.LoadObject<GameObject>(
                ResourcesManager.GetAssetTypePath(
                    GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(this.GetCharaId()).path,
                    AssetLoadPathType.ClassCharaMesh), true, false));
            var classRootObj = creator.LoadRootObject();
            var skinId = this.GetSkinId();

            // Needs an active battle, because Battle3DContainer is used here and below.
            var resourceRoot = NGUITools.AddChild(BattleManagerBase.GetIns().Battle3DContainer);
            resourceRoot.name = "ClassCharacterRoot";
            var obj = GameMgr.GetIns().GetPrefabMgr().CloneObjectToParent(classRootObj, resourceRoot);
            
            // Subclass hooks run here: the first positions and anchors the new root, the second
            // moves side-specific UI under it.
            this.SetUpAnchor(resourceRoot);
            this.AttachOtherUI(resourceRoot);

            var classObj = obj.transform.Find("ClassObj").gameObject;
            var collider = obj.transform.Find("Collider").gameObject;

            this.GameObject = obj;
            this.GameObject.tag = this.GetTagName();
            this.GameObject.transform.localPosition = this.GetPosition();
            // Stored after the local position is set, so it is the world position that GetPosition
            // gives under its parent.
            this._initPosition = this.GameObject.transform.position;

            classObj.transform.localScale = Global.CLASS_BATTLE_SCALE;
            classObj.tag = this.GetTagName();
            collider.tag = this.GetTagName();

            var classObjChild = classObj.transform.Find("Class");
            var classMeshFilter = classObjChild.GetComponent<MeshFilter>();
            // Mesh names are built from the skin id: for skin 5 this loads md_Encampment_5_Base,
            // and below md_Encampment_5_Outside.
            classMeshFilter.sharedMesh = ResourcesManager.LoadObject<Mesh>(
                ResourcesManager.GetAssetTypePath("md_Encampment_" + skinId + "_Base",
                    AssetLoadPathType.ClassCharaMesh), true, false);
            MotionUtils.SetLayerAll(classObjChild.gameObject, 15);

            var classObjOutside = classObjChild.transform.GetChild(0);
            var classObjOutsideMeshFilter = classObjOutside.GetComponent<MeshFilter>();
            classObjOutsideMeshFilter.sharedMesh = ResourcesManager.LoadObject<Mesh>(
                ResourcesManager.GetAssetTypePath("md_Encampment_" + skinId + "_Outside",
                    AssetLoadPathType.ClassCharaMesh), true, false);
            MotionUtils.SetLayerAll(classObjOutside.gameObject, 10);

            var cardTemplate = obj.AddComponent<CardTemplate>();
            cardTemplate.CardWrapObjTemp = classObj;
            cardTemplate.Collider = collider.GetComponent<BoxCollider>();

            var backPanel = classObjChild.transform;
            // Lets a subclass change the back panel's rotation; the player side returns it
            // unchanged.
            backPanel.localRotation = this.ConvertBackPanelRotation(backPanel.localRotation);

            // シールド追加
            var shieldObj = classObj.transform.Find("Shield").gameObject;
            var shieldMeshFilter = shieldObj.GetComponent<MeshFilter>();
            shieldMeshFilter.sharedMesh = ResourcesManager.LoadObject<Mesh>(
                ResourcesManager.GetAssetTypePath("md_Encampment_Shield",
                    AssetLoadPathType.ClassCharaMesh), true, false);
            shieldObj.GetComponent<MeshRenderer>().sharedMaterial = ResourcesManager.LoadObject<Material>(
                ResourcesManager.GetAssetTypePath("mt_Encampment_Shield",
                    AssetLoadPathType.ClassCharaMaterial), true, false);
            // The texture is assigned to the shared material, so every renderer using that
            // material shows it.
            shieldObj.GetComponent<MeshRenderer>().sharedMaterial.mainTexture = ResourcesManager.LoadObject<Texture>(
                ResourcesManager.GetAssetTypePath("tx_Encampment_Shield",
                    AssetLoadPathType.ClassCharaTexture), true, false);
            shieldObj.transform.localPosition = this.GetShieldPosition();
            shieldObj.transform.localScale = new Vector3(1.5f, 1.5f, 1);

            GameMgr.GetIns().GetEffectMgr().SetParticleShader(shieldObj);

            var classMeshRenderer = classObjChild.GetComponent<MeshRenderer>();
            var classObjOutsideRenderer = classObjOutside.GetComponent<MeshRenderer>();

            // Cast with as, so when the loaded object is not a Material, frameMaterial is null,
            // its texture load is skipped and null goes to the setup call.
            var frameMaterial = ResourcesManager.LoadObject(
                ResourcesManager.GetAssetTypePath("mt_Encampment_" + skinId + "_Frame",
                    AssetLoadPathType.ClassCharaMaterial), true, false) as Material;
            if (frameMaterial != null)
            {
                frameMaterial.mainTexture = ResourcesManager.LoadObject<Texture>(
                    ResourcesManager.GetAssetTypePath("tx_Encampment_" + skinId + "_Frame",
                        AssetLoadPathType.ClassCharaFrameTexture), true, false);
            }

            var classMaterial = ResourcesManager.LoadObject<Material>(
                ResourcesManager.GetAssetTypePath(this.GetTextureName(),
                    AssetLoadPathType.ClassCharaMaterial), true, false);
            // The texture name is the class colour id padded to two digits, so 3 becomes "03".
            classMaterial.mainTexture = ResourcesManager.LoadObject<Texture>(
                ResourcesManager.GetAssetTypePath(
                    GameMgr.GetIns().GetDataMgr().GetCharaPrmByCharaId(GetCharaId()).ClassColorId.ToString("00"),
                    AssetLoadPathType.ClassCharaEncampment), true, false);
            CardCreatorBase.SetupClassMaterialToCenterCharacterMesh(classMeshRenderer, classObjOutsideRenderer, classMaterial, frameMaterial);

            shieldObj.SetActive(true);

            var battleResource = BattleManagerBase.GetIns().SBattleLoad;
            // Cloned under Battle3DContainer, then reparented to classObj below and kept hidden as
            // the card template's normal frame effect.
            var maskInstance = GameMgr.GetIns().GetPrefabMgr().CloneObjectToParent(
                ResourcesManager.LoadObject<GameObject>(
                    ResourcesManager.GetAssetTypePath("cmn_frame_class_1",
                        AssetLoadPathType.Effect2D), true, false),
                BattleManagerBase.GetIns().Battle3DContainer);
            GameMgr.GetIns().GetEffectMgr().SetUIParticleShader(maskInstance, null, true, true);
            maskInstance.transform.parent = classObj.transform;
            maskInstance.transform.localPosition = new Vector3(0, 0.1f, 0.15f);
            maskInstance.transform.localRotation = this.GetMaskImageRotation();
            // Combined with classObj's later z scale of 80/3.2 = 25, the two 3.2 factors cancel:
            // 6.4 × 80 = 512 on x and y, and 20.48 × 25 = 512 on z.
            maskInstance.transform.localScale = new Vector3(6.4f, 6.4f, 6.4f * 3.2f);
            maskInstance.SetActive(false);
            cardTemplate.FrameEffectNormal = maskInstance;

            var lifePoolInstance = GameMgr.GetIns().GetPrefabMgr()
                .CloneObjectToParent(battleResource.LifePoolIcon, BattleManagerBase.GetIns().Battle3DContainer);
            lifePoolInstance.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            // Parented to the shield so the life icon moves with it.
            lifePoolInstance.transform.parent = shieldObj.transform;
            lifePoolInstance.transform.localPosition = this.GetLifeIconPosition();
            
            // Replaces the CLASS_BATTLE_SCALE set earlier; z is 80/3.2 = 25, and the collider gets
            // the same scale.
            classObj.transform.localScale = new Vector3(80, 80, 80.0f/3.2f);
            collider.transform.localScale = new Vector3(80, 80, 80.0f/3.2f);
            
            // The life shown comes from the card parameter with id 0.
            var param = CardMaster.GetInstanceForBattle().GetCardParameterFromId(0);
            var lifeLabel = lifePoolInstance.transform.Find("LifeLabel").GetComponent<UILabel>();
            cardTemplate.LifeLabelTemp = lifeLabel;
            lifeLabel.text = param.Life.ToString();

            this._frontSpineObject = new SpineObject();
            // Both spine objects load the same skin; the last argument is false for the front and
            // true for the back.
            this._frontSpineObject.LoadAndSet(skinId.ToString(), this, classObj.transform, false);
            this._backSpineObject = new SpineObject();
            this._backSpineObject.LoadAndSet(skinId.ToString(), this, classObj.transform, true);

            var key = "class_" + skinId;
            // With no entry for "class_" plus the skin id, EvolveEffects stays empty and evolve
            // motions spawn no effects.
            if (Data.Master.HighRankEffect.ContainsKey(key))
            {
                this.EvolveEffects = Data.Master.HighRankEffect[key];
            }

            // 感情
            GameMgr.GetIns().GetPrefabMgr().Load("UI/Battle/EmotionMessage");
            // Both labels are added under BtlUIContainer and hidden; the emotion label's panel
            // depth comes from the subclass.
            _emotionLabel = NGUITools.AddChild(BattleManagerBase.GetIns().BtlUIContainer,
                GameMgr.GetIns().GetPrefabMgr().Get("UI/Battle/EmotionMessage"));
            _emotionLabel.transform.Find("Scale").GetComponent<UIPanel>()
                .depth = this.GetEmoteLabelDepth();
            _emotionLabel.SetActive(false);

            // 環境変化
            GameMgr.GetIns().GetPrefabMgr().Load("UI/Battle/EnvironmentMessage");
            _enviromentLabel = NGUITools.AddChild(BattleManagerBase.GetIns().BtlUIContainer,
                GameMgr.GetIns().GetPrefabMgr().Get("UI/Battle/EnvironmentMessage"));
            _enviromentLabel.SetActive(false);

            // The whole character stays hidden after loading.
            this.GameObject.SetActive(false);
        }

        public override VfxBase CreateLoadResouceVfx()
        {
            // Load runs only when this vfx plays, not when it is created.
            return InstantVfx.Create(() => { this.Load(); });
        }

        public override void ClearSpineObject()
        {
            // Checks for null, so it can run before Load has created the spine objects.
            if (_frontSpineObject != null) _frontSpineObject.Clear();
            if (_backSpineObject != null) _backSpineObject.Clear();
        }

        protected override IEnumerator WaitReturnFrame()
        {
            // The back skeleton runs as a separate coroutine and only the front one is waited on,
            // so this coroutine can finish before the back one does.
            BattleCoroutine.GetInstance()
                .StartCoroutine(_backSpineObject.WaitReturnFrame(this.GetSpinePosition(), true));
            yield return _frontSpineObject.WaitReturnFrame(this.GetSpinePosition(), true);
        }

        public override void OutFrame()
        {
            // Does nothing while animation is disabled, as in PlayMotion.
            if (!_isAnimation) return;
            _frontSpineObject.OutFrame(true);
            _backSpineObject.OutFrame(true);
        }

        public override void SetTrigger(string triggerName)
        {
            // Both spine objects and their animators must exist here.
            _frontSpineObject._animator.SetTrigger(triggerName);
            _backSpineObject._animator.SetTrigger(triggerName);
        }

        public override IEnumerator WaitChangeFace(ClassCharaPrm.FaceType faceType)
        {
            // Waits one frame before both skeletons switch to the face named after the enum value.
            yield return null;
            var faceTypeMotion = faceType.ToString();
            _frontSpineObject.WaitChangeFace(faceTypeMotion);
            _backSpineObject.WaitChangeFace(faceTypeMotion);
        }

        public override void SetAnimationEnable(bool enable)
        {
            // This flag gates PlayMotion, OutFrame and ChangeFace.
            _isAnimation = enable;
            _frontSpineObject.SetAnimationEnable(_isAnimation, enable);
            _backSpineObject.SetAnimationEnable(_isAnimation, enable);
        }

        public override bool IsAnimationEnable()
        {
            return _isAnimation;
        }

        public override IEnumerator WaitMotionEnd()
        {
            // Waits a frame so the animator state read below belongs to the motion just started.
            yield return null;

            float waitTime = 0;
            if (_frontSpineObject._animator != null)
            {
                // An idle clip is waited for half its length. Example: a 2 s clip at 0.016 s per
                // frame waits 2 − 0.032 = 1.968 s, or 1 − 0.032 = 0.968 s when the clip is idle.
                if (GetCurrentClipIsName(ClassCharaPrm.MotionType.idle))
                {
                    waitTime = _frontSpineObject._animator.GetCurrentAnimatorStateInfo(0).length * 0.5f;
                }
                else
                {
                    waitTime = _frontSpineObject._animator.GetCurrentAnimatorStateInfo(0).length;
                }
            }

            // Two frames are taken off the wait so the face reset comes just before the clip ends.
            waitTime -= Time.deltaTime * 2.0f;
            yield return new WaitForSeconds(waitTime);

            // Goes through ChangeFace, so the reset is dropped outside a battle, during recovery
            // or without a front skeleton.
            this.ChangeFace(ClassCharaPrm.FaceType.skin_01);
        }

        public override void ChangeFace(ClassCharaPrm.FaceType faceType)
        {
            // Unlike PlayMotion, this also returns when there is no battle manager.
            if (BattleManagerBase.GetIns() == null || BattleManagerBase.GetIns().IsRecovery)
            {
                return;
            }

            if (!_isAnimation || _frontSpineObject._skeletonMecanim == null)
            {
                return;
            }

            BattleCoroutine.GetInstance().StartCoroutine(this.WaitChangeFace(faceType));
        }

        public override float GetCurrentClipTime()
        {
            if (_frontSpineObject._animator == null)
            {
                return 0f;
            }
            // Length in seconds of the front animator's current state on layer 0; the back
            // animator is not consulted.
            return _frontSpineObject._animator.GetCurrentAnimatorStateInfo(0).length;
        }

        public override bool GetCurrentClipIsName(ClassCharaPrm.MotionType motionType)
        {
            if (_frontSpineObject._animator == null)
            {
                return false;
            }
            // Also reads only the front animator, matching the state by the enum name.
            return _frontSpineObject._animator.GetCurrentAnimatorStateInfo(0).IsName(motionType.ToString());
        }
    }
}
