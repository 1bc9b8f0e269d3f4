/*
 * Builds and animates one battle class character drawn with Spine. A loader puts a copy of the
 * skeleton prefab and two mask sprites under a wrap transform, and later calls move the character
 * out of its frame and back. LoadAndSetTest loads from Resources paths and LoadAndSet loads
 * through the Cute resources manager. Both fill the same fields, and the other methods read those
 * fields. The spine materials and the mask material get the same stencil value from the character.
 * WaitReturnFrame, run as a coroutine, undoes the layers, sorting orders and tweens that OutFrame
 * sets, and Clear destroys the spine instance.
 */
using System.Collections;
using System.Linq;

using Cute;

using Spine;
using Spine.Unity;
using UnityEngine;

using Wizard.Script;

namespace Wizard.Battle.Player.ClassCharacter
{
	public class SpineObject
	{
		/// <summary>
		/// Holds the copy of the spine prefab, or of its chosen front/back child. It is null before
		/// loading, after Clear, or when a high-rank prefab has no matching child.
		/// </summary>
		public GameObject _spineObject;
		/// <summary>
		/// Found with GetComponentInChildren at load. OutFrame and WaitReturnFrame change its
		/// object's layer and its MeshRenderer's sorting order.
		/// </summary>
		public SkeletonMecanim _skeletonMecanim { get; private set; }
		public Animator _animator { get; private set; }
		public SpriteRenderer _maskSprite { get; protected set; }
		/// <summary>
		/// Decides which child, "back" or "front", is used for high-rank characters, and which
		/// sorting orders are fetched from the character.
		/// </summary>
		public bool IsBack { get; private set; }

		public const float SPINE_CORRECTION_SCALE = 1.003125f;

		protected readonly string ANIMATION_TRANSFORM_NAME = "AnimationTransform";
		/// <summary>
		/// WaitReturnFrame tweens back to this scale. With the correction it is (6.42, 6.42,
		/// 20.544).
		/// </summary>
		protected readonly Vector3 SPINE_DEFAULT_SCALE = new Vector3(6.4f, 6.4f, 20.48f) * SPINE_CORRECTION_SCALE;
		protected readonly Vector3 SPINE_EVOLVE_ROTATION = new Vector3(-10, 0, -1.5f);
		protected readonly Vector3 OUT_OF_FRAME_POSITION = new Vector3(3f, 2f, -6f);
		protected readonly Vector3 BILLBOARD_ROTATE = new Vector3(-12, 0, 0f);
		protected readonly Vector3 BILLBOARD_ROTATE_EVOLVE = new Vector3(-29f, 0, 0);
		/// <summary>
		/// Only the player high-rank zoom in OutFrame uses this fixed scale. After the correction
		/// it is about (5.818, 6.520, 20.544).
		/// </summary>
		protected readonly Vector3 SPINE_EVOLVE_SCALE = new Vector3(5.8f, 6.5f, 20.48f) * SPINE_CORRECTION_SCALE;

		/// <summary>
		/// Direct child named by ANIMATION_TRANSFORM_NAME. Its local scale feeds _spineEvolveScale,
		/// and its local position offsets the out-of-frame target.
		/// </summary>
		protected Transform _animationTransform;
		/// <summary>
		/// Oversized sprite that stays inactive until OutFrame. It shares _maskMaterial with
		/// _maskSprite, so both carry the same stencil.
		/// </summary>
		protected SpriteRenderer _maskOutSprite;
		protected Material _spineMaterial;
		protected Material _maskMaterial;
		/// <summary>
		/// Scale that the normal OutFrame path tweens to. It is computed once at load.
		/// </summary>
		protected Vector3 _spineEvolveScale;
		protected ClassCharacterBase _character;

		/// <summary>
		/// Example: skin "100" gives "tx_Encampment_100_mask" for a high-rank character. Any other
		/// character uses the one shared mask texture name.
		/// </summary>
		private string MaskTextureName(string skinId)
		{
			return _character is HighRankSpineClassCharacter ? "tx_Encampment_" + skinId + "_mask" : "tx_encampment_mask";
		}

		/// <summary>
		/// Clones the renderer's material and gives it the stencil. It then checks the whole
		/// material array and clones any non-null entry whose stencil still differs. Cloning leaves
		/// the loaded assets unchanged. The array must be assigned back because the materials
		/// property returns an array, not a live view of the renderer.
		/// </summary>
		private void SetMaterialInfo(MeshRenderer meshRenderer, int stencil)
		{
			_spineMaterial = GameObject.Instantiate(meshRenderer.material);
			_spineMaterial.SetInt("_Stencil", stencil);
			meshRenderer.material = _spineMaterial;

			var materials = meshRenderer.materials;
			for (int i = 0; i < materials.Length; ++i)
			{
				var material = materials[i];
				if (material != null && material.GetInt("_Stencil") != stencil)
				{
                    materials[i] = GameObject.Instantiate(material);
					materials[i].SetInt("_Stencil", stencil);
				}
			}
			meshRenderer.materials = materials;
		}

		/// <summary>
		/// Resources-path version of the loader. Unlike LoadAndSet, it only makes the mask sprites
		/// when the prefab is found. It sets _spineObject to null first, so a failed load leaves it
		/// null.
		/// </summary>
		public void LoadAndSetTest(string skinId, ClassCharacterBase character, Transform wrapObject, bool isBack = false)
		{
			_spineObject = null;
			_character = character;
			IsBack = isBack;
			GameObject gameObject = Resources.Load<GameObject>("Ui/ClassChar/Prefab/class_" + skinId);
			if (gameObject != null)
			{
				{//マスク用画像
					_maskSprite = new GameObject().AddComponent<SpriteRenderer>();
					_maskSprite.sprite =Resources.Load<Sprite>("Ui/ClassChar/Textures/" +  MaskTextureName(skinId));

					// The mask material is cloned, so its stencil value belongs to this character
					// alone. SetMaterialInfo later gives the spine materials the same value.
					_maskMaterial = GameObject.Instantiate(Resources.Load<Material>("Ui/ClassChar/Materials/mt_encampment_mask"));
					_maskMaterial.SetInt("_Stencil", character.GetStencil());
					_maskSprite.material = _maskMaterial;

					_maskSprite.transform.parent = wrapObject;
					_maskSprite.transform.localPosition = character.GetMaskImagePosition();
					_maskSprite.transform.localScale = Vector3.one * 0.46f;
					_maskSprite.gameObject.layer = (int)LayerConst.BattleSpineCharaUnderLayer;
					_maskSprite.sortingOrder = character.GetMaskSortingOrder(IsBack);
					_maskSprite.name = "SpineMask";
					_maskSprite.transform.localRotation = character.GetMaskImageRotation();
				}

				{//反転時コマフレーム枠強制外表示用画像
					_maskOutSprite = new GameObject().AddComponent<SpriteRenderer>();
					_maskOutSprite.sprite =Resources.Load<Sprite>("Ui/ClassChar/Textures/"+ "tx_encampment_mask_out");

					_maskOutSprite.material = _maskMaterial;

					_maskOutSprite.transform.parent = wrapObject;
					_maskOutSprite.transform.localPosition = character.GetMaskImagePosition();
					// A scale of 30 makes this sprite far larger than the 0.46 mask. It starts
					// hidden, and OutFrame shows it.
					_maskOutSprite.transform.localScale = new Vector3(30f, 30f, 1f);
					_maskOutSprite.gameObject.layer = (int)LayerConst.BattleSpineCharaMaskLayer;
					_maskOutSprite.sortingOrder = character.GetMaskSortingOrder(IsBack);
					_maskOutSprite.name = "SpineMaskOut";
					_maskOutSprite.gameObject.SetActive(false);
				}

				// High-rank prefabs keep front and back versions as direct children, and only the
				// child whose name matches IsBack is copied. If that child is missing, the method
				// returns with _spineObject null, and the mask sprites already made stay under
				// wrapObject.
				if (character is HighRankSpineClassCharacter)
				{//EvolveChar以上なら
					GameObject selectObj = null;
					foreach (Transform child in gameObject.transform)
					{
						if (child.gameObject.name == (IsBack ? "back" : "front"))
						{
							selectObj = child.gameObject;
							break;
						}
					}
					if (selectObj != null)
					{
						gameObject = selectObj;
					}
					else
						return;
				}
				_spineObject = GameObject.Instantiate<GameObject>(gameObject);

				// Transform.Find with a plain name searches only direct children, so the prefab
				// must keep this child at the top level. The scale calculation below reads it.
				_animationTransform = _spineObject.transform.Find(ANIMATION_TRANSFORM_NAME);

				Transform transform = _spineObject.transform;
				MotionUtils.SetLayerAll(_spineObject, (int)LayerConst.BattleSpineCharaUnderLayer);
				transform.parent = wrapObject;
				transform.localPosition = character.GetSpinePosition();
				transform.localScale = character.ConvertSpineScale(transform.localScale);
				transform.localEulerAngles = BILLBOARD_ROTATE;
				_skeletonMecanim = transform.GetComponentInChildren<SkeletonMecanim>();

				MeshRenderer meshRenderer = _skeletonMecanim.GetComponent<MeshRenderer>();
				meshRenderer.sortingOrder = character.GetSpineSortingOrder(IsBack);
				_animator = transform.GetComponentInChildren<Animator>();
				_animator.speed = 1f;
				// Gives the spine the same stencil as the mask material set above.
				SetMaterialInfo(meshRenderer, character.GetStencil());

				// Absolute values stop a mirrored animation transform from flipping the result.
				// Example: localScale (-1, 1, 1) gives (6.42, 6.42, 20.544) × 1.3 = (8.346, 8.346,
				// 26.7072).
				_spineEvolveScale = new Vector3(
												SPINE_DEFAULT_SCALE.x * Mathf.Abs(_animationTransform.localScale.x),
												SPINE_DEFAULT_SCALE.y * Mathf.Abs(_animationTransform.localScale.y),
												SPINE_DEFAULT_SCALE.z * Mathf.Abs(_animationTransform.localScale.z)) * 1.3f;
			}
		}

		/// <summary>
		/// Loads the textures, the material and the prefab through the Cute resources manager by
		/// asset type. The mask sprites are made before the prefab load, so they exist even when
		/// the prefab is missing.
		/// </summary>
		public void LoadAndSet(string skinId, ClassCharacterBase character, Transform wrapObject, bool isBack = false)
		{
			IsBack = isBack;
			_character = character;
			{//マスク用画像
				_maskSprite = new GameObject().AddComponent<SpriteRenderer>();
				_maskSprite.sprite = Cute.Toolbox.ResourcesManager.LoadObject<Sprite>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(MaskTextureName(skinId), Cute.ResourcesManager.AssetLoadPathType.ClassCharaTexture, true), true, false);

				_maskMaterial = GameObject.Instantiate(Cute.Toolbox.ResourcesManager.LoadObject<Material>(Cute.Toolbox.ResourcesManager.GetAssetTypePath("mt_encampment_mask", Cute.ResourcesManager.AssetLoadPathType.ClassCharaMaterial, true), true, false));
				_maskMaterial.SetInt("_Stencil", character.GetStencil());
				_maskSprite.material = _maskMaterial;

				_maskSprite.transform.parent = wrapObject;
				_maskSprite.transform.localPosition = character.GetMaskImagePosition();
				_maskSprite.transform.localScale = Vector3.one * 0.46f;
				_maskSprite.gameObject.layer = (int)LayerConst.BattleSpineCharaUnderLayer;
				_maskSprite.sortingOrder = character.GetMaskSortingOrder(IsBack);
				_maskSprite.name = "SpineMask";
				_maskSprite.transform.localRotation = character.GetMaskImageRotation();
			}

			{//反転時コマフレーム枠強制外表示用画像
				_maskOutSprite = new GameObject().AddComponent<SpriteRenderer>();
				_maskOutSprite.sprite = Cute.Toolbox.ResourcesManager.LoadObject<Sprite>(Cute.Toolbox.ResourcesManager.GetAssetTypePath("tx_encampment_mask_out", Cute.ResourcesManager.AssetLoadPathType.ClassCharaTexture, true), true, false);

				_maskOutSprite.material = _maskMaterial;

				_maskOutSprite.transform.parent = wrapObject;
				_maskOutSprite.transform.localPosition = character.GetMaskImagePosition();
				_maskOutSprite.transform.localScale = new Vector3(30f, 30f, 1f);
				_maskOutSprite.gameObject.layer = (int)LayerConst.BattleSpineCharaMaskLayer;
				_maskOutSprite.sortingOrder = character.GetMaskSortingOrder(IsBack);
				_maskOutSprite.name = "SpineMaskOut";
				_maskOutSprite.gameObject.SetActive(false);
			}
			_spineObject = null;

            GameObject gameObject = Cute.Toolbox.ResourcesManager.LoadObject<GameObject>(Cute.Toolbox.ResourcesManager.GetAssetTypePath(skinId, Cute.ResourcesManager.AssetLoadPathType.ClassCharaSpine, true), true, false);
            if (gameObject != null)
			{
				// Same front/back choice as in LoadAndSetTest. A missing child returns here with
				// _spineObject null.
				if (character is HighRankSpineClassCharacter)
				{//EvolveChar以上なら
					GameObject selectObj = null;
					foreach (Transform child in gameObject.transform)
					{
						if (child.gameObject.name == (IsBack ? "back" : "front"))
						{
							selectObj = child.gameObject;
							break;
						}
					}
					if (selectObj != null)
					{
						gameObject = selectObj;
					}
					else
						return;
				}
				_spineObject = UnityEngine.Object.Instantiate(gameObject);
				_animationTransform = _spineObject.transform.Find(ANIMATION_TRANSFORM_NAME);
				MotionUtils.SetLayerAll(_spineObject, (int)LayerConst.BattleSpineCharaUnderLayer);
				Transform transform = _spineObject.transform;
				transform.parent = wrapObject;
				transform.localPosition = character.GetSpinePosition();
				transform.localScale = character.ConvertSpineScale(transform.localScale);
				transform.localEulerAngles = BILLBOARD_ROTATE;
				_skeletonMecanim = transform.GetComponentInChildren<SkeletonMecanim>();
				MeshRenderer meshRenderer = _skeletonMecanim.GetComponent<MeshRenderer>();
				meshRenderer.sortingOrder = character.GetSpineSortingOrder(IsBack);
				_animator = transform.GetComponentInChildren<Animator>();
				_animator.speed = 1f;
				SetMaterialInfo(meshRenderer, character.GetStencil());

				_spineEvolveScale = new Vector3(
												SPINE_DEFAULT_SCALE.x * Mathf.Abs(_animationTransform.localScale.x),
												SPINE_DEFAULT_SCALE.y * Mathf.Abs(_animationTransform.localScale.y),
												SPINE_DEFAULT_SCALE.z * Mathf.Abs(_animationTransform.localScale.z)) * 1.3f;
			}
		}

		/// <summary>
		/// Destroys the spine instance and drops the references. After this, WaitChangeFace and
		/// SetAnimationEnable return early, and OutFrame skips its tweens.
		/// </summary>
		public void Clear()
		{
			if (_spineObject != null)
			{
				UnityEngine.Object.Destroy(_spineObject);
			}
			_spineObject = null;
			_skeletonMecanim = null;
			_animator = null;
			_spineMaterial = null;
			_maskMaterial = null;
		}

		/// <summary>
		/// Switches the skeleton to the named skin only when the skeleton data defines it. An
		/// unknown name, or no loaded skeleton, leaves everything unchanged.
		/// </summary>
		public void WaitChangeFace(string faceStr)
		{
			if (_skeletonMecanim != null)
			{
				if (_skeletonMecanim.skeleton.Data.Skins.Any(a => a.Name == faceStr))
					_skeletonMecanim.skeleton.SetSkin(faceStr);
			}
		}

		/// <summary>
		/// Shows the out-mask sprite first. For high rank, the out-mask and the spine move to the
		/// upper spine layer, and only player high-rank characters also snap (0.02 s) to the evolve
		/// rotation and the fixed evolve scale. Otherwise the spine moves to the mask layer with
		/// overlay sorting and tweens over 0.3 s out of its frame.
		/// </summary>
		public void OutFrame(bool isHighRank)
		{
			if (_maskOutSprite == null)
				return;

			_maskOutSprite.gameObject.SetActive(true);
			if (_spineObject != null)
			{
				if (isHighRank)
				{
					_maskOutSprite.gameObject.layer = (int)LayerConst.BattleSpineCharaSpineUpperLayer;
					_spineObject.layer = (int)LayerConst.BattleSpineCharaSpineUpperLayer;
					_skeletonMecanim.gameObject.layer = (int)LayerConst.BattleSpineCharaSpineUpperLayer;

					//実はEvolveCharaのズームのみ表示が異なるため分岐
					if (_character is PlayerHighRankSpineClassCharacter)
					{
						Hashtable tweenParameter = iTween.Hash(
							"rotation", BILLBOARD_ROTATE_EVOLVE,
							"time", 0.02f,
							"islocal", true,
							"easetype", iTween.EaseType.easeOutExpo);
						iTween.RotateTo(_spineObject, tweenParameter);

						//スパイン演出と同時にCharaが大きくなる
						tweenParameter = iTween.Hash(
							"scale", SPINE_EVOLVE_SCALE,
							"time", 0.02f,
							"easetype", iTween.EaseType.easeInExpo);
						iTween.ScaleTo(_spineObject, tweenParameter);
					}
				}
				else
				{
					if (_skeletonMecanim != null)
					{
						_spineObject.layer = (int)LayerConst.BattleSpineCharaMaskLayer;
						_skeletonMecanim.gameObject.layer = (int)LayerConst.BattleSpineCharaMaskLayer;
						Renderer renderer = _skeletonMecanim.gameObject.GetComponent<MeshRenderer>();
						// The spine mesh and the out-mask sprite both get the overlay order in
						// place of the character's usual orders.
						renderer.sortingOrder = (int)MeshRenderLayerConst.EVOLVE_OVERLAY;
						_maskOutSprite.sortingOrder = (int)MeshRenderLayerConst.EVOLVE_OVERLAY;
					}

					// The target is offset by the animation child's position. For example, a child
					// at (0, 1, 0) gives (3, 3, -6).
					Hashtable tweenParameter = iTween.Hash(
						"position", OUT_OF_FRAME_POSITION + _animationTransform.localPosition,
						"time", 0.3f,
						"islocal", true,
						"easetype", iTween.EaseType.easeOutExpo);
					iTween.MoveTo(_spineObject, tweenParameter);

					tweenParameter = iTween.Hash(
							"scale", _spineEvolveScale,
							"time", 0.3f,
							"easetype", iTween.EaseType.easeOutExpo);
					iTween.ScaleTo(_spineObject, tweenParameter);

					tweenParameter = iTween.Hash(
						"rotation", SPINE_EVOLVE_ROTATION,
						"time", 0.3f,
						"islocal", true,
						"easetype", iTween.EaseType.easeOutExpo);
					iTween.RotateTo(_spineObject, tweenParameter);
				}
			}
		}

		/// <summary>
		/// Deactivating and then reactivating the Animator's object resets its state before either
		/// choice. With isAnimation true the Animator simply runs. Otherwise it is stopped, the
		/// skin named by FaceType.skin_01 is applied if present, and the skeleton is advanced by
		/// the frame's delta time.
		/// </summary>
		public void SetAnimationEnable(bool isAnimation, bool enable)
		{
			if (_animator == null)
				return;

			_animator.gameObject.SetActive(false);
			_animator.gameObject.SetActive(true);

			if (isAnimation)
			{
				_animator.enabled = true;
				return;
			}

			_animator.enabled = false;

			string faceStr = ClassCharaPrm.FaceType.skin_01.ToString();
			if (_skeletonMecanim.skeleton.Data.Skins.Any(a => a.Name == faceStr))
				_skeletonMecanim.skeleton.SetSkin(faceStr);
			_skeletonMecanim.skeleton.Update(Time.deltaTime);
		}

		/// <summary>
		/// Coroutine that reverses OutFrame, so it only runs when started with StartCoroutine or
		/// iterated. It tweens scale back to SPINE_DEFAULT_SCALE and rotation to BILLBOARD_ROTATE.
		/// Position is tweened to the given point only for non-high-rank characters, whose OutFrame
		/// moved them.
		/// </summary>
		public IEnumerator WaitReturnFrame(Vector3 position, bool isHighRank)
		{
			if (_spineObject != null)
			{
				if (!isHighRank)
				{
					Hashtable tweenParameter = iTween.Hash(
													"position", position,
													"time", 0.3f,
													"islocal", true,
													"easetype", iTween.EaseType.easeInExpo);
					iTween.MoveTo(_spineObject, tweenParameter);
				}

				{
					var tweenParameter = iTween.Hash(
												"scale", SPINE_DEFAULT_SCALE,
												"time", 0.3f,
												"easetype", iTween.EaseType.easeInExpo);
					iTween.ScaleTo(_spineObject, tweenParameter);
				}

				{
					Hashtable tweenParameter = iTween.Hash(
													"rotation", BILLBOARD_ROTATE,
													"time", 0.3f,
													"islocal", true,
													"easetype", iTween.EaseType.easeInExpo);
					iTween.RotateTo(_spineObject, tweenParameter);
				}
			}

			// Matches the 0.3 s tween time, so layers and sorting orders are restored only once
			// the character is back inside its frame.
			yield return new WaitForSeconds(0.3f);

			if (_spineObject != null)
			{
				if (isHighRank)
				{
					// Only the high-rank path moved the out-mask to the upper layer, so only that
					// path puts it back on the mask layer.
					_maskOutSprite.gameObject.layer = (int)LayerConst.BattleSpineCharaMaskLayer;
				}
				_spineObject.layer = (int)LayerConst.BattleSpineCharaUnderLayer;
				_skeletonMecanim.gameObject.layer = (int)LayerConst.BattleSpineCharaUnderLayer;
			}

			if (_skeletonMecanim != null)
			{
				Renderer renderer = _skeletonMecanim.gameObject.GetComponent<MeshRenderer>();
				// Sorting orders are fetched again from the character with IsBack, the same calls
				// used at load.
				renderer.sortingOrder = _character.GetSpineSortingOrder(IsBack);
				_maskOutSprite.sortingOrder = _character.GetMaskSortingOrder(IsBack);
				_maskSprite.sortingOrder = _character.GetMaskSortingOrder(IsBack);
			}

			if (_maskOutSprite != null)
			{
				// Hides the out-mask again, which ends the state OutFrame began.
				_maskOutSprite.gameObject.SetActive(false);
			}
		}
	}

}
