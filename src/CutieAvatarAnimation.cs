/*
 * Plays bone animations for a cutie avatar. On top of the base class it adds a tint colour and an
 * atlas texture chosen by the data's cutieId. SetUp stores the data and resets the figure to
 * Normal, then calls UpdateAtlas, which only fires the callback when no data is set.
 * LoadAtlasTexture loads the texture from Resources in a coroutine run on the RenderManager
 * singleton, and keeps the loading item so DestroyCreatedMaterial can unload it. The tint is set
 * to white before each animation change, on release and in Format, and is applied again after Init
 * and after each change. AutoWink swaps face textures on a random timer until _isAutoWink is
 * cleared.
 */
using System.Collections;
using UnityEngine;

using WP = Obtero.Models.Data.WordPunditParameter;
using Obtero.Assets;
using Obtero.Models.Data;
using At.Pkgs;
using SmoothMoves;

/// <summary>
/// キューティーアバタのアニメーションを再生する
/// </summary>
public class CutieAvatarAnimation : BaseAvatarAnimation
{
	// -------------------------------------------------------------------------

	/// <summary>
	/// レンダーテクスチャを利用します
	/// </summary>
	protected override bool useRenderTexture
	{
		// Reports false to the base class, so this avatar does not use a render texture.
		get { return false; }
	}

	#region アニメーション名

	/// <summary>
	/// Play passes the member name through ToString(), so each name must match a clip name exactly.
	/// Renaming a member changes which clip is requested.
	/// </summary>
	public enum AnimationName
	{
		Anger,                          //eori_batting06.text
		AbilityComplete,                //vsinfo_anc_pb.txt
		CharmGood,                      //fall_gd_vi.text
		CharmBad,                       //fall_bd_vi.text
		Chat,                           //idle_01.text　idle_02.text
		Cycle,                          //ani_cycle_eori12.txt
		CycleYell,                      //ani_cycle_eori15.txt

		Happy,                          //fall_gd_cv.text
		IntelligenceGood,               //fall_gd_iq.text
		IntelligenceBad,                //fall_bd_iq.text
		Joy,                            //eori_haraimodori_speech.text
		JoyLoop,                        //eori_haraimodori_nophoto.txt

		LoveBad,                        //fall_bd_lo.text
		LoveGood,                       //fall_gd_lo.text
		PresentAfter,                   //eori_intr_hiroba_haagain.txt
		PresentBefore,                  //eori_intr_hiroba_nohaah.txt

		SitDown,                        //spot_arrival_sit.text
		Stand,                          //spot_arrival_base.txt

		Score,                          //fall_gd_ph2.text
		ScoreEnd,                       //fall_gd_aread.text
		ScoreEndStay,                   //correct_fix.text

		Shock,                          //fall_bd_cv.text
		Shy,                            //shy_01.text

		Sweeping,                       //eori_sousai_clean.text
		TakeBoard,                      //eori_sousai_ori.text
		Run,                            //eori_2taio_ru.text

		VitalityGood,                   //fall_gd_ph.text
		VitalityBad,                    //fall_bd_ph.text

		CyclingDamage,                  //cycling_damage.txt
		CyclingJump,                    //cycling_jump.txt
		CyclingLaveup,                  //cycling_laveup.txt
		CyclingLovep,                   //cycling_lovep.txt
		CyclingStay,                    //cycling_stay.txt
		CyclingTalk1,                   //cycling_talk01.txt
		CyclingTalk2,                   //cycling_talk02.txt
		CyclingTalkStay,                // cycling_talk_stay.txt
	}

	#endregion

	#region 色指定

	/// <summary>
	/// 取得・設定されたカラーをBoneAnimationに適用する
	/// </summary>
	[SerializeField]
	private Color _color
	    = new Color(1f, 1f, 1f, 1f); // white

	/// <summary>
	/// Setting this only stores the value. The bone animation shows it at the next ApplyColor,
	/// which runs after Init and after each ChangeBoneAnimation.
	/// </summary>
	public Color color
	{
		get
		{
			return _color;
		}
		set
		{
			_color = value;
		}
	}

	#endregion

	// -------------------------------------------------------------------------

	#region Unityイベント

	/// <summary>
	// 初期化処理 | イベント発火：Start時
	/// </summary>
	public override void Init()
	{
		base.Init();
		// Runs after base initialization, so the tint goes onto whatever bone animation the base
		// has set up.
		this.ApplyColor();
	}

	/// <summary>
	/// 初期化の逆の処理。元に戻すときに使う
	/// </summary>
	public override void Format()
	{
		// Undoes Init in reverse order. The mesh goes back to white first, then the stored colour
		// is reset so a later Init applies no tint, and only then does the base tear down.
		this.RestoreColor();
		this.color = Color.white;
		base.Format();
	}

	#endregion

	// -------------------------------------------------------------------------

	/// <summary>
	/// 一時的に着色されているBoneAnimationの色を戻す。
	/// </summary>
	private void RestoreColor()
	{
		this.RestoreColor(this.boneAnimation);
	}

	/// <summary>
	/// 一時的に着色されているBoneAnimationの色を戻す。
	/// </summary>
	private void RestoreColor(BoneAnimation ba)
	{
		if (ba != null)
		{
			// Colour updates are turned off before the mesh is set to white. Otherwise the
			// animation would keep driving its colours.
			ba.updateColors = false;
			ba.SetMeshColor(Color.white);
		}
	}

	/// <summary>
	/// 一時的にBoneAnimationを着色する。
	/// </summary>
	private void ApplyColor()
	{
		if (this.boneAnimation != null)
		{
			this.boneAnimation.updateColors = true;
			this.boneAnimation.SetMeshColor(this.color);
		}
	}

	// -------------------------------------------------------------------------

	/// <summary>
	///  BoneAnimationを変更し、成功したかを返す。
	/// </summary>
	/// <param name="animationClipName">アニメーション名</param>
	/// <returns>成否</returns>
	protected override bool ChangeBoneAnimation(string animationClipName)
	{
		// The old animation is reset to white before the base switches clips, and the new
		// boneAnimation is tinted afterwards. The base result is returned unchanged, whether the
		// switch succeeded or not.
		RestoreColor();
		var result = base.ChangeBoneAnimation(animationClipName);
		ApplyColor();
		return result;
	}

	// -------------------------------------------------------------------------

	/// <summary>
	/// BoneAnimationのリリース処理。
	/// </summary>
	protected override void ReleaseBoneAnimationInternal(BoneAnimation ba)
	{
		// Runs before the base release, so a released BoneAnimation that is used again does not
		// keep this avatar's tint.
		this.RestoreColor(ba);
		base.ReleaseBoneAnimationInternal(ba);
	}

	/// <summary>
	/// アトラステクスチャを取得する
	/// </summary>
	/// <param name="callback">取得完了時に呼ばれるメソッド。取得したテクスチャが渡される</param>
	protected override void LoadAtlasTexture(OnCompleteLoadAtlasTexture callback)
	{
		// Without data there is no cutieId to build a path from, so the callback gets null at
		// once.
		if (_data == null)
		{
			callback(null);
			return;
		}
		
		// The coroutine runs on the RenderManager singleton rather than on this component.
		Beltelio.Singleton<RenderManager>.Instance.StartCoroutine(CoLoadAtlasTexture(callback));
	}

	/// <summary>
	/// アトラステクスチャを取得する。
	/// Coroutine版
	/// </summary>
	private IEnumerator CoLoadAtlasTexture(OnCompleteLoadAtlasTexture callback)
	{
		// The {1:000} format pads to three digits. A cutieId of 7 gives "cutieavatar_007" under
		// textureRootPath; 1234 stays "1234".
		var path = string.Format("{0}CutieAvatarAnimation/cutieavatar/cutieavatar_{1:000}", textureRootPath, _data.cutieId);
		var loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath(path);
		
		// The load is started only when the item has no result yet. Otherwise the callback runs
		// without waiting a frame.
		if(loadItem.Result == null)
			yield return Beltelio.Singleton<RenderManager>.Instance.StartCoroutine(loadItem.Load());
		
		callback(loadItem.Result);
			
		// Stored after the callback, so that DestroyCreatedMaterial can unload it later.
		this._loadItem = loadItem;
	}
	
	Obtero.Assets.CommonLoadingItem<Texture2D> _loadItem = null;

	private CutieAvatarAnimationData _data;
	
	/// <summary>
	/// 作成され、再利用可能な状態になっている Material を破棄する。
	/// </summary>
	protected override void DestroyCreatedMaterial()
	{
		if (_loadItem != null)
		{
			_loadItem.Unload(false);
			// Cleared so that a second call does not unload the item again.
			_loadItem = null;
		}
		
		base.DestroyCreatedMaterial();
	}

	/// <summary>
	/// アニメーションを再生する
	/// </summary>
	/// <param name="animationName">animation name.</param>
	public void Play(AnimationName animationName, BaseAvatarAnimation.Direction direction)
	{
		this.Play(animationName.ToString(), direction);
	}

	/// <summary>
	/// アニメーションを再生する
	/// </summary>
	/// <param name="animationName">アニメーション名</param>
	public void Play(AnimationName animationName)
	{
		this.Play(animationName.ToString());
	}
	
	
	// -------------------------------- reset/setup

	/// <summary>
	/// フィールドを初期化する
	/// </summary>
	public override void Release()
	{
		// With the data cleared, UpdateAtlas and LoadAtlasTexture take their null paths until
		// SetUp is called again.
		_data = null;
		base.Release();
	}
	
	/// <summary>
	/// セットアップ
	/// </summary>
	/// <param name="data">NPCアバターアニメーションデータ</param>
	/// <param name="onComplete">アトラステクスチャ更新完了時のハンドラ</param>
	public void SetUp(CutieAvatarAnimationData data, OnUpdateAtlasDelegate onComplete = null)
	{
		if (this.boneAnimation != null)
		{
			// Puts back the original materials before the new data replaces the old atlas.
			this.boneAnimation.RestoreOriginalMaterials();
		}
		_data = data;
		// Always Normal, whatever the data holds.
		this.figure = Figure.Normal;
		this.UpdateAtlas(onComplete);
	}
	
	public override void UpdateAtlas(OnUpdateAtlasDelegate callback = null)
	{
		// With no data the base update is skipped, but the callback still fires so that callers
		// are not left waiting.
		if (_data == null)
		{
			if (callback != null)
				callback();
			return;
		}

		base.UpdateAtlas(callback);
	}
	
	/// <summary>
	/// 自動まばたき処理
	/// </summary>
	/// <returns>まばたき待ち時間</returns>
	protected override IEnumerator AutoWink()
	{
		// Nothing in this method sets this back to false.
		_autoWinking = true;
		
		//自動まばたき一巡目
		yield return new WaitForSeconds(Random.Range (3f, 7f));
		
		while (true)
		{
			// Swaps three face sprites within the same atlas: 01→02, 06→17 and 09→18. This happens
			// only while the face is Normal and a bone animation exists.
			if (this.face == Face.Normal && this.boneAnimation != null)
			{
				boneAnimation.SwapBoneTexture("Face", textureAtlas.name, "front_face_01", textureAtlas.name, "front_face_02");
				boneAnimation.SwapBoneTexture("Face", textureAtlas.name, "front_face_06", textureAtlas.name, "front_face_17");
				boneAnimation.SwapBoneTexture("Face", textureAtlas.name, "front_face_09", textureAtlas.name, "front_face_18");
				
				//まばたき持続時間
				yield return new WaitForSeconds(this.winkDuration);
				// Checked again after the wait, because the face or the animation may have changed
				// while waiting.
				if (this.face == Face.Normal && this.boneAnimation != null)
				{
					this.boneAnimation.RestoreBoneTexture("Face");
				}
			}
			
			// There is a 15% chance of a quick 0.5 second gap, giving a second blink. Otherwise
			// the next blink comes 3 to 7 seconds later.
			if ( Random.Range(0f, 100f) < 15f )
			{
				yield return new WaitForSeconds (0.5f);
			}
			else
			{
				yield return new WaitForSeconds(Random.Range (3f, 7f));
			}	
			
			// The flag is read only after the wait, so stopping can take up to 7 seconds. The face
			// is restored before the loop ends.
			if (!_isAutoWink) {
				if (this.face == Face.Normal && this.boneAnimation != null)
				{
					this.boneAnimation.RestoreBoneTexture("Face");
				}
				break;
			}
			
		}
	}
}
