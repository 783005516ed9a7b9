/*
 * Plays bone animations for mob characters, with no data or atlas loading of its own. Init turns
 * auto wink off, and the list of texture-swappable bones starts empty and is never filled here.
 * HideBone records each hidden bone name, and ReleaseBoneAnimationInternal shows those bones again
 * before the base release.
 */
using System.Collections.Generic;

using UnityEngine;

using SmoothMoves;

using Obtero.Models.Data;

public class MobAvatarAnimation : BaseAvatarAnimation
{
	#region アニメーション名
	
	// アニメーションコントローラを使うアニメーションは含めないこと
	public enum AnimationName
	{
		CatcherWait,               //waitvail01.txt
		CatcherPose,               //catcher_pose.txt
		CatcherBreakingBad,        //ballbreak_bd.txt
		CatcherCatch,              //ballcatch01.txt
		CatcherCatchGood,          //ballcatch_gd.txt
		CatcherCatchExcellent,     //ballcatch_ex.txt
		CatcherControl,            //ball_control.txt
		CatcherControlBad,         //ball_control_bd.txt
		CatcherControlGood,        //ball_control_gd.txt
		CatcherClosePlayPose,      //close_play_pose.txt
		CatcherClosePlayTouch,     //close_play_touch.txt
		CatcherStand,              //umpire_playball_fgo.txt
		PlateUmpireCallFourBallStay,//umpire_callfourball.txt
		PlateUmpireCallOut,        //umpire_callout.txt
		UmpirePlayballStay,        //umpire_playball_resi.txt
	}

	#endregion

	/// <summary>
	///  取得: 表情（常に Normal が指定される為、設定する必要はありません。）
	/// </summary>
	public override Face face
	{
		get;
		set;
	}

    /// <summary>
    /// Starts empty and is never added to in this class.
    /// </summary>
    private List<string> _textureSwappableBoneNames = new List<string>();

	/// <summary>
	/// 取得：差し替えテクスチャが可能なボーン名リスト。
	/// </summary>
    /// <value>ボーン名のリスト</value>
    public override List<string> textureSwappableBoneNames
    {
        get { return _textureSwappableBoneNames; }
    }
	
	public override void Init()
	{
		// Turned off before base.Init, so the flag is already off during base initialization.
		_isAutoWink = false;
		base.Init();
	}
	
	#region 表示制御
	
	/// <summary>
	/// 非表示対象ボーンの一覧
	/// </summary>
	private HashSet<string> _hiddenBoneNames = new HashSet<string>();

	/// <summary>
	/// BoneAnimationのリリース処理。
	/// </summary>
	protected override void ReleaseBoneAnimationInternal(BoneAnimation ba)
	{
		// Each recorded bone is shown again and the set is cleared, so the next animation starts
		// with no bones hidden.
		foreach (string boneName in _hiddenBoneNames)
		{
			boneAnimation.HideBone(boneName, false);
		}
		_hiddenBoneNames.Clear();
		
		base.ReleaseBoneAnimationInternal(ba);
	}

	#endregion
	
	#region アニメーション

    /// <summary>
	/// アニメーションを再生する。
	/// </summary>
	/// <param name="animationName">アニメーション名</param>
	public void Play(AnimationName animationName)
	{
		// The enum name is passed as the clip name, so members must match clip names exactly.
		this.Play(animationName.ToString());
	}
	
	#endregion
	
	public void HideBone(string boneName)
	{
		// With no bone animation nothing is recorded, so release will not try to unhide the bone.
		if (boneAnimation == null)
			return;
	
		// The HashSet ignores duplicates, so hiding a bone twice records it once.
		_hiddenBoneNames.Add(boneName);
		boneAnimation.HideBone(boneName, true);
	}
}
