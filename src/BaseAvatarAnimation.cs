using System.Collections;
using System.Collections.Generic;
using Beltelio;
using Beltelio.Scene;
using Obtero.Assets;
using SmoothMoves;
using UnityEngine;

/// <summary>
/// Plays its BoneAnimation's clips turned to a direction, shows a face and blinks, and replaces
/// its atlas's texture with the avatar's own (rendered from parts, or loaded).
/// </summary>
public class BaseAvatarAnimation : BaseScript
{
	/// <summary>
	/// Faces, numbered as their textures ("front_face_01" Normal, "front_face_02" the closed eyes of a blink).
	/// </summary>
	public enum Face
	{
		Normal = 1,
		Wink,
		Joy,
		Sad,
		Surprise,
	}

	/// <summary>
	/// Figures, numbered as their body textures ("front_body_{uniform}_01" for Normal).
	/// </summary>
	public enum Figure
	{
		Normal = 1,
		Slim,
		Fat,
	}

	/// <summary>
	/// 向き
	/// </summary>
	public enum Direction
	{
		Right,
		Left,
	}

	/// <summary>
	/// クリップが送るイベントのタグ
	/// </summary>
	public enum EventTag
	{
		Complete,
		Hit,
		Catch,
	}

	public delegate void OnUpdateAtlasDelegate();
	public delegate void OnCompleteLoadAtlasTexture(Texture2D texture);

	protected const string textureRootPath = "Textures/AvatarAnimation/";

	private const string FaceBoneName = "Face";

	[SerializeField]
	private BoneAnimation _boneAnimation = null;

	/// <summary>
	/// Offset of the BoneAnimation (not applied to clips in ignoringBoneOffsetAnimations)
	/// </summary>
	[SerializeField]
	private Vector3 _boneOffset = Vector3.zero;

	/// <summary>
	/// まばたきで目を閉じている秒数
	/// </summary>
	[SerializeField]
	protected float winkDuration = 0.15f;

	/// <summary>
	/// Blinks automatically: Init starts it while set; it ends at a wait's end once cleared.
	/// </summary>
	protected bool _isAutoWink = true;

	/// <summary>
	/// 自動まばたきが動いているか
	/// </summary>
	protected bool _autoWinking = false;

	private Face _face = Face.Normal;
	private Material _createdMaterial;

	public BoneAnimation boneAnimation
	{
		get { return _boneAnimation; }
	}

	/// <summary>
	/// The avatar's own atlas (the BoneAnimation's first)
	/// </summary>
	public TextureAtlas textureAtlas
	{
		get { return boneAnimation != null && boneAnimation.textureAtlases.Count > 0 ? boneAnimation.textureAtlases[0] : null; }
	}

	public Figure figure { get; set; } = Figure.Normal;

	/// <summary>
	/// Shown by swapping the face texture on the Face bone.
	/// </summary>
	public virtual Face face
	{
		get { return _face; }
		set
		{
			_face = value;
			if (boneAnimation == null)
			{
				return;
			}
			if (value == Face.Normal)
			{
				boneAnimation.RestoreBoneTexture(FaceBoneName);
			}
			else
			{
				boneAnimation.SwapBoneTexture(FaceBoneName, textureAtlas.name, "front_face_01", textureAtlas.name, string.Format("front_face_{0:00}", (int)value));
			}
		}
	}

	/// <summary>
	/// 背ロゴを表示可能か
	/// </summary>
	public virtual bool hasBack
	{
		get { return true; }
	}

	/// <summary>
	/// Bones whose textures can be swapped (a new list each time); restored on release.
	/// </summary>
	public virtual List<string> textureSwappableBoneNames
	{
		get { return new List<string> { FaceBoneName }; }
	}

	/// <summary>
	/// 位置補正をしないクリップ名
	/// </summary>
	protected virtual List<string> ignoringBoneOffsetAnimations
	{
		get { return new List<string>(); }
	}

	/// <summary>
	/// 向きを変えても反転しないボーン名
	/// </summary>
	protected virtual List<string> nonreversibleBoneNames
	{
		get { return new List<string>(); }
	}

	/// <summary>
	/// Whether the atlas texture is drawn from the parts (else LoadAtlasTexture gives it)
	/// </summary>
	protected virtual bool useRenderTexture
	{
		get { return false; }
	}

	private void Start()
	{
		Init();
	}

	public override void Init()
	{
		base.Init();
		if (_isAutoWink && !_autoWinking)
		{
			StartCoroutine(CoAutoWink());
		}
	}

	public override void Format()
	{
		StopAutoWink();
		base.Format();
	}

	public void Play(string animationClipName)
	{
		ChangeBoneAnimation(animationClipName);
		if (boneAnimation != null)
		{
			boneAnimation.transform.localPosition = ignoringBoneOffsetAnimations.Contains(animationClipName) ? Vector3.zero : _boneOffset;
		}
	}

	/// <summary>
	/// Plays turned to a direction: mirrored for Left, the nonreversible bones mirrored back.
	/// </summary>
	public void Play(string animationClipName, Direction direction)
	{
		if (boneAnimation != null)
		{
			float side = direction == Direction.Left ? -1f : 1f;
			Turn(boneAnimation.transform, side);
			foreach (string boneName in nonreversibleBoneNames)
			{
				Transform bone = boneAnimation.GetBoneTransform(boneName);
				if (bone != null)
				{
					Turn(bone, side);
				}
			}
		}
		Play(animationClipName);
	}

	private static void Turn(Transform target, float side)
	{
		Vector3 scale = target.localScale;
		scale.x = System.Math.Abs(scale.x) * side;
		target.localScale = scale;
	}

	public void Stop()
	{
		if (boneAnimation != null)
		{
			boneAnimation.Stop();
		}
	}

	/// <summary>
	/// Starts the clip unless it is playing; returns whether it did.
	/// </summary>
	protected virtual bool ChangeBoneAnimation(string animationClipName)
	{
		if (boneAnimation == null || boneAnimation.IsPlaying(animationClipName))
		{
			return false;
		}
		boneAnimation.Play(animationClipName);
		return true;
	}

	private IEnumerator CoAutoWink()
	{
		yield return AutoWink();
		_autoWinking = false;
	}

	/// <summary>
	/// Every 3 to 7 seconds the Normal face closes its eyes for winkDuration.
	/// </summary>
	protected virtual IEnumerator AutoWink()
	{
		_autoWinking = true;
		while (_isAutoWink)
		{
			yield return new WaitForSeconds(Random.Range(3f, 7f));
			if (_isAutoWink && face == Face.Normal && boneAnimation != null)
			{
				boneAnimation.SwapBoneTexture(FaceBoneName, textureAtlas.name, "front_face_01", textureAtlas.name, "front_face_02");
				yield return new WaitForSeconds(winkDuration);
				if (face == Face.Normal && boneAnimation != null)
				{
					boneAnimation.RestoreBoneTexture(FaceBoneName);
				}
			}
		}
	}

	public void StopAutoWink()
	{
		_isAutoWink = false;
	}

	/// <summary>
	/// Replaces the atlas's texture with the one rendered from the parts or loaded (none keeps it),
	/// then runs the callback.
	/// </summary>
	public virtual void UpdateAtlas(OnUpdateAtlasDelegate callback = null)
	{
		if (useRenderTexture)
		{
			Singleton<RenderManager>.Instance.RenderAvatars(texture => ReplaceAtlasTexture(texture, callback), GetAssetsLoadingItems(), textureAtlas);
		}
		else
		{
			LoadAtlasTexture(texture => ReplaceAtlasTexture(texture, callback));
		}
	}

	private void ReplaceAtlasTexture(Texture texture, OnUpdateAtlasDelegate callback)
	{
		if (this == null)
		{
			// Destroyed: the rendered texture has no user
			ReleaseRenderTexture(texture);
		}
		else if (texture != null && boneAnimation != null)
		{
			boneAnimation.RestoreOriginalMaterials();
			DestroyCreatedMaterial();
			_createdMaterial = new Material(textureAtlas.material);
			_createdMaterial.mainTexture = texture;
			boneAnimation.SwapMaterial(textureAtlas.material, _createdMaterial);
		}
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// The parts' textures (atlas texture name to its loading item) for the render texture
	/// </summary>
	protected virtual Dictionary<string, CommonLoadingItem<Texture2D>> GetAssetsLoadingItems()
	{
		return null;
	}

	/// <summary>
	/// Loads the atlas texture; none here, so the atlas keeps its own.
	/// </summary>
	protected virtual void LoadAtlasTexture(OnCompleteLoadAtlasTexture callback)
	{
		callback(null);
	}

	/// <summary>
	/// Destroys the created materials and the texture rendered for them
	/// </summary>
	protected virtual void DestroyCreatedMaterial()
	{
		if (_createdMaterial != null)
		{
			ReleaseRenderTexture(_createdMaterial.mainTexture);
			Destroy(_createdMaterial);
			_createdMaterial = null;
		}
	}

	private static void ReleaseRenderTexture(Texture texture)
	{
		RenderTexture renderTexture = texture as RenderTexture;
		if (renderTexture != null)
		{
			Singleton<RenderManager>.Instance.DestroyRenderTexture(renderTexture);
		}
	}

	/// <summary>
	/// Resets the face, the swapped textures and the materials to the originals.
	/// </summary>
	public virtual void Release()
	{
		face = Face.Normal;
		if (boneAnimation != null)
		{
			ReleaseBoneAnimationInternal(boneAnimation);
		}
		DestroyCreatedMaterial();
	}

	/// <summary>
	/// BoneAnimationのリリース処理
	/// </summary>
	protected virtual void ReleaseBoneAnimationInternal(BoneAnimation ba)
	{
		foreach (string boneName in textureSwappableBoneNames)
		{
			ba.RestoreBoneTexture(boneName);
		}
		ba.RestoreOriginalMaterials();
	}
}
