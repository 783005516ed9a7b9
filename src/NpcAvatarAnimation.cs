/*
 * Plays NPC bone animations, with an atlas texture chosen by the data's costume type and npcId.
 * SetUp stores the data, takes the figure from it and calls UpdateAtlas, which only fires the
 * callback when no data is set. LoadAtlasTexture loads the texture from Resources in a coroutine
 * on the RenderManager singleton, and keeps the loading item so DestroyCreatedMaterial can unload
 * it. Play(AnimationName) records the last clip in currentAnimation, and hasBack reads straight
 * from the data.
 */
using System.Collections;

using UnityEngine;

using Obtero.Assets;
using Obtero.Models.Data;

/// <summary>
/// NPCのアバタアニメーションを再生する
/// </summary>
public class NpcAvatarAnimation : BaseAvatarAnimation
{
	#region アニメーション名
	
	/// <summary>
	/// Play passes the member name through ToString(), so each name must match a clip name exactly.
	/// </summary>
	public enum AnimationName
	{
		BossyStand,                     //bossy_stand_base.txt
		BossyStandAction,               //boss_intro_ps.txt
		Cough,                          //cough.txt

		Cycle,                          //ani_cycle_eori12.txt
		CycleYell,                      //ani_cycle_eori15.txt

		DefenceStand,                   //defence_stand.txt
		DamagePose,                     //bd_eye.text

		GiftStand,                      //gift_1.txt
		GiftRun,                        //gift_3.txt

		JumpSad,                        //bd_fl.text

		KnockAfter,                     //knock_good.txt
		KnockBefore,                    //knock_quest.txt
		KnockWait,                      //knock_wait.txt
		KnockChanceTime,                //knock_wait_ysahn.txt

		LineupRead,                     //lineup_read.txt
		LineupReadStand,                //lineup_read_b.txt
		StartingLineupStand,            //lineup_stand.txt

		Stand,                          //npc_base.txt
		
		Score,                          //eori_score_ad6.txt
		ScoreEnd,                       //eori_score_ad5.txt
		ScoreEndStay,                   //correct_fix.text
		Sweeping,                       //eori_sousai_clean.text
		Sweeping2,                      //npc_clear.txt
		TakeBoard,                      //eori_sousai_ori.txt
		Run,                            //eori_battle_overrun.txt
		RunSad,                         //eori_battle_overrun_bd.txt
		Entry,                          //entry_end.text	
		
		Disgust,                        //fall_bd.text
		
		MemberChange,                   //dg_change.txt
		
		PitchingReady,                  //pitching_ready.txt
		PitchingReadyOverAction,        //pitching_ready_as.txt
		PitchingReadyOverAction2,       //pitching_ready_as2.txt
		PitchingSummary,                //pitching_summary_01.txt
		PitchingSummaryLeftArm,         //pitching_summary_left_arm.txt
		PitchingWait,                   //pitching_wait.txt
		PitchingWaitAction,             //pitching_wait_as.txt
		PitchingWaitBounce,             //pitching_wait_bc.txt
		PitchingWaitDamage,             //pitching_wait_dm.txt
		SetPosition,                    //set_position.txt
		UsedUp,                         //used_up.text

		CafeIdleCake,                   //base_stop.text
		CafeIdleCup,                    //base_stop_cup.text
		CafeIdleJuice,                  //base_stop_juice.text
		CafeIdleNewsPaper,              //base_stop_paper.text
		CafeComplete,                   //cafe_complete.text

		BallThrow,                      //ballthrow.txt
		BanzaiJump,                     //banzai_j.txt
		BaseCover,                      //base_cover.txt
		BaseCoverCatch,                 //base_cover_getball.txt
		BattingStay,                    //batting_stay.txt
		BattingOverAction,              //batting_overaction.txt
		BattingOverActionAfter,         //batting_overaction_after.txt
		BattingOverLook,                //batting_overlook.txt
		BattingSummaryHitPose,          //batting_summary_hit_pose.txt
		BattingSummaryAfter,            //batting_summary_after.txt
		BatterPose,                     //batterpose.txt
		Bow,                            //bow.txt
		Delight,                        //delight.txt
		DivingCatchPose,                //div_cat_down.txt
		FlyCatch,                       //Flycatch.txt
		JumpCatch,                      //jumpCatch.txt
		HeadSlidingHighAngle,           //Hishoheshoppyou.txt
		HeadSlidingPose,                //Hishoheshop_normal.text
		StandGlove,                     //standglove.txt
		Swing,                          //swing.txt
		SwingWait,						//swing_wait.text
		SwingReady,						//swingready.text
		Pitching,                       //pitching.txt
		PitchingOverActionShort,        //pitching_overactionshort.txt
		PitchingOverActionReadyShort,   //pitchingoveractionreadyshort.txt
		RunGlove,                       //runglove.txt SM_RUNAWAY.txt? base_run.txt? base_move.txt? runglove_and?
		SwingReadyRightArm,             //swingready_right_arm.txt
		SwingRightArmAfter,             //swing_rightarm_a.txt
		Sliding,                        //hishobesuplaein.txt
		Braking,                        //hishobesup_daiback.txt
		Cheer,                          //cheer_c_loop.txt
		FlyCatchCatched,                //Flycatch_caught.text
	}
	
	#endregion

	#region アニメーション名管理

	/// <summary>
	/// 再生中のアニメーションを取得する
	/// </summary>
	/// <value>再生中のアニメーション</value>
	public AnimationName currentAnimation
	{
		// Starts as BossyStand, the first member, until Play(AnimationName) is called.
		get;
		private set;
	}

	#endregion
	
	// -------------------------------------------------------------------------

	/// <summary>
	/// レンダーテクスチャを利用しない
	/// </summary>
	protected override bool useRenderTexture
	{
		// Reports false to the base class, so this NPC does not use a render texture.
		get { return false; }
	}
	
	#region リソース

	/// <summary>
	/// アトラステクスチャを取得する
	/// </summary>
	/// <param name="callback">取得完了時に呼ばれるメソッド。取得したテクスチャが渡される</param>
	protected override void LoadAtlasTexture(OnCompleteLoadAtlasTexture callback)
	{
		// Without data there is no npcId to build a path from, so the callback gets null at once.
		if (_data == null)
		{
			callback(null);
			return;
		}
		
		Beltelio.Singleton<RenderManager>.Instance.StartCoroutine(CoLoadAtlasTexture(callback));
	}

	/// <summary>
	/// アトラステクスチャを取得する。
	/// Coroutine版
	/// </summary>
	private IEnumerator CoLoadAtlasTexture(OnCompleteLoadAtlasTexture callback)
	{
		// SchoolUniform selects the "npc_school" folder; every other costume type uses "npc".
		var typeName = _data.costumeType == NpcAvatarAnimationData.CostumeType.SchoolUniform ? "npc_school" : "npc";
		// The type name fills both the folder and the file prefix. For example, npcId 12 in school
		// uniform gives "NpcAvatarAnimation/npc_school/npc_school_012" under textureRootPath.
		var path = string.Format("{0}NpcAvatarAnimation/{1}/{1}_{2:000}", textureRootPath, typeName ,_data.npcId);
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

	private NpcAvatarAnimationData _data;
	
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
	
	#endregion
	
	
	#region キャラデータ依存の機能
	
	/// <summary>
	/// 背ロゴを表示可能か。
	/// </summary>
	public override bool hasBack
	{
		get
		{
			// Reads the data directly, so it may only be used while data is set. After Release or
			// before SetUp, _data is null and this throws.
			return _data.hasBack;
		}
	}
	
	#endregion

	/// <summary>
	/// アニメーションを再生する
	/// </summary>
	/// <param name="animationName">animation name.</param>
	public void Play(AnimationName animationName, BaseAvatarAnimation.Direction direction)
	{
		// Unlike the one-argument overload, this does not update currentAnimation.
		this.Play(animationName.ToString(), direction);
	}

	/// <summary>
	/// アニメーションを再生する
	/// </summary>
	/// <param name="animationName">アニメーション名</param>
	public void Play(AnimationName animationName)
	{
		// Recorded before playing, so currentAnimation holds the requested name even if the clip
		// fails to play.
		this.currentAnimation = animationName;
		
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
	public void SetUp(NpcAvatarAnimationData data, OnUpdateAtlasDelegate onComplete = null)
	{
		if (this.boneAnimation != null)
		{
			// Puts back the original materials before the new data replaces the old atlas.
			this.boneAnimation.RestoreOriginalMaterials();
		}
		
		_data = data;
		
		// The data must not be null here, because its figure is read directly. UpdateAtlas would
		// accept null, but this line comes first.
		this.figure = data.figure;
		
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
}
