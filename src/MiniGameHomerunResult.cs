/*
 * Builds and animates the home run derby result screen. The first time Setup runs, it creates each
 * widget from its prefab and keeps the instances for later calls. It then places them at fixed
 * local positions and fills them from the practice state: home run counts, gained and total BP,
 * the next derby incentive and two rankings. CoShow plays the widgets in pairs or one at a time,
 * waiting on each before moving on, and calls the completion callback at the end. ShowComplete
 * instead stops all coroutines, snaps every widget to its final state and calls the callback,
 * which is cleared after use so it fires once per show.
 */
using Beltelio.Util;
using Beltelio;

using System.Collections;
using Obtero.Models.State;

using UnityEngine;

public class MiniGameHomerunResult : MiniGameResultBase {
	/// <summary>タイトル</summary>
	private MiniGameResultTitle _title = null;

	/// <summary>
	/// This field and the other instance fields without SerializeField are cloned from the matching
	/// prefab fields in Setup and then reused.
	/// </summary>
	private MiniGameResultTotalBattlePoint _totalBattlePoint = null;

	private MiniGameResultTotalBattlePoint _maxHomerunCount = null;

	private MiniGameResultDerbyGetPoint _getBattlePoint = null;

	private MiniGameResultDerbyGetPoint _currentHomerunCount = null;

	/// <summary>BPランキング</summary>
	private MiniGameResultRank _rank = null;

	/// <summary>ホームランランキング</summary>
	private MiniGameResultRank _homerunRank = null;

	private MiniGameResultDerbyItem _nextItem = null;

	/// <summary>
	/// Prefabs only; the instances above are cloned from them under this transform.
	/// </summary>
	[SerializeField]
	private MiniGameResultTitle _titlePrefab = null;

	[SerializeField]
	private MiniGameResultDerbyGetPoint _currentHomerunPrefabCount = null;

	//ホームラン数
	[SerializeField]
	private MiniGameResultTotalBattlePoint _maxHomerunCountPrefab = null;

	[SerializeField]
	private MiniGameResultDerbyGetPoint _getBattlePointPrefab = null;

	[SerializeField]
	private MiniGameResultTotalBattlePoint _totalBattlePointPrefab = null;

	[SerializeField]
	private MiniGameResultRank _rankPrefab = null;

	[SerializeField]
	private MiniGameResultRank _homerunRankPrefab = null;

	[SerializeField]
	private MiniGameResultDerbyItem _nextItemPrefab = null;

	[SerializeField]
	private GameObject _linePrefab = null;

	/// <summary>ボーダー</summary>
	private GameObject _line1 = null;

	/// <summary>BPランキングとホームランランキングの間の線</summary>
	private GameObject _line2 = null;

	//ステート
	private PracticeState _state = null;

	/// <summary>
	/// Each instance is cloned only while its field is still null, so a second Setup reuses the
	/// existing children. Format does not clear them.
	/// </summary>
	public override void Setup() {
		base.Setup();

		if (_title == null ) {
			_title = ObjectUtil.CloneGameObject<MiniGameResultTitle>( _titlePrefab, this.transform );
		}

		if ( _currentHomerunCount == null ) {
			_currentHomerunCount = ObjectUtil.CloneGameObject<MiniGameResultDerbyGetPoint>( _currentHomerunPrefabCount, this.transform );
		}

		if ( _maxHomerunCount == null ) {
			_maxHomerunCount = ObjectUtil.CloneGameObject<MiniGameResultTotalBattlePoint>( _maxHomerunCountPrefab, this.transform );
		}

		if( _getBattlePoint == null ) {
			_getBattlePoint = ObjectUtil.CloneGameObject<MiniGameResultDerbyGetPoint>( _getBattlePointPrefab, this.transform );
		}

		if( _totalBattlePoint == null ) {
			_totalBattlePoint = ObjectUtil.CloneGameObject<MiniGameResultTotalBattlePoint>( _totalBattlePointPrefab, this.transform );
		}

		if( _rank == null ) {
			_rank = ObjectUtil.CloneGameObject<MiniGameResultRank>( _rankPrefab, this.transform );
		}

		if( _homerunRank == null ) {
			_homerunRank = ObjectUtil.CloneGameObject<MiniGameResultRank>( _homerunRankPrefab, this.transform );
		}

		if( _nextItem == null ) {
			_nextItem = ObjectUtil.CloneGameObject<MiniGameResultDerbyItem>( _nextItemPrefab, this.transform );
		}

		if( _line1 == null ) {
			_line1 = ObjectUtil.CloneGameObject( _linePrefab, this.transform );
		}

		if( _line2 == null ) {
			_line2 = ObjectUtil.CloneGameObject( _linePrefab, this.transform );
		}

		// Widgets are laid out top to bottom: title, home run counts, BP, border, next item,
		// second line, then the two rankings.
		_title.transform.localPosition = new Vector3( 0.0f, 185.0f, 0.0f );

		//自己最高ホームラン数
		_currentHomerunCount.transform.localPosition = new Vector3( -30.0f, 92.0f, 0.0f );

		//最高記録ホームラン数
		_maxHomerunCount.transform.localPosition = new Vector3( -30.0f, 50.0f, 0.0f );

		//獲得BP
		_getBattlePoint.transform.localPosition = new Vector3( -30.0f, 0.0f, 0.0f );

		//合計BP
		_totalBattlePoint.transform.localPosition = new Vector3( -30.0f, -43.0f, 0.0f );

		//BPランキング
		_rank.transform.localPosition = new Vector3( 0.0f, -230.0f, 0.0f );

		//ホームランランキング
		_homerunRank.transform.localPosition = new Vector3( 0.0f, -280.0f, 0.0f );

		//ボーダー
		_line1.transform.localPosition = new Vector3( 0.0f, -75.0f, 0.0f );

		//次のデリーのやつ
		_nextItem.transform.localPosition = new Vector3( -60.0f, -125.0f, 0.0f );

		//BPランキングとダービーランキングの間の線
		_line2.transform.localPosition = new Vector3( 0.0f, -180.0f, 0.0f );

		// The state is read after layout, and every value below comes from it.
		_state = Obtero.Service.PracticeServiceGenerated.New().GetState();

		_totalBattlePoint.Setup( _state.miniGame.initUserPoint, _state.miniGame.totalUserPoint );
		_getBattlePoint.Setup( _state.miniGame.gotUserPoint );
		_maxHomerunCount.Setup( _state.derbyInfo.homerunCountMaxBefore, _state.derbyInfo.homerunCountMax );


		_currentHomerunCount.SetTitle( Localization.instance.Get( "minigame_result_homerun_title" ) , Localization.instance.Get( "minigame_result_homerun_unit" ) );
		_currentHomerunCount.Setup( _state.derbyInfo.homerunCount );
		_nextItem.centerPosition = centerPosition;
		_nextItem.SetUp( _state.derbyInfo.GetNextDerbyPointIncentive() , _state.derbyInfo.GetDerbyPointIncentiveList() );

		//オレンジ　Color.(255 , 66 ,0 )
		Color upColor = new Color( 255.0f / 255.0f, 66.0f / 255.0f, 0.0f / 255.0f );
		//青　Color.(0 , 65 , 155)
		Color onColor = new Color( 0.0f / 255.0f, 65.0f / 255.0f, 155.0f / 255.0f );

		string title = Localization.instance.Get( "minigame_result_derby_ranking_bp" );
		_rank.SetTitle( title, onColor );
		// Both rankings show the current rank in orange whether or not the rank rose. Each falls
		// back to the no-rank display when either its before or after ranking is missing.
		_rank.SetCurrentRankColor( upColor );
		if( _state.miniGame.rankingBefore != null && _state.miniGame.rankingAfter != null ) {
			_rank.Setup( _state.miniGame.rankingBefore.rank, _state.miniGame.rankingAfter.rank, false );
		} else {
			_rank.SetupNoRank();
		}

		title = Localization.instance.Get( "minigame_result_derby_ranking_homerun" );
		_homerunRank.SetTitle( title, onColor );
		_homerunRank.SetCurrentRankColor( upColor );
		if( _state.derbyInfo.userHomerunRankingBefore != null && _state.derbyInfo.userHomerunRankingAfter != null ) {
			_homerunRank.Setup( _state.derbyInfo.userHomerunRankingBefore.rank, _state.derbyInfo.userHomerunRankingAfter.rank, false );
		} else {
			_homerunRank.SetupNoRank();
		}
	}

	/// <summary>表示</summary>
	protected override IEnumerator CoShow( MiniGameResultController.OnCompleteDelegate onComplete ) {
		// Stored so ShowComplete can fire it if the show is cut short.
		_onComplete = onComplete;

		float showTime = 0.3f;

		//TITLE
		_title.Play();
		while( _title.isPlaying ) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds( 0.1f );

		//最高記録ホームラン獲得数
		// ここだけタイミングが違う
		_currentHomerunCount.Play( showTime );
		// The current count starts together with the maximum, and only the maximum is waited on.
		// The BP pair below works the same way.
		_maxHomerunCount.Play( showTime );
		while( _maxHomerunCount.isPlaying ) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds( 0.3f );

		//GetBattlePoint 表示
		_getBattlePoint.Play( showTime );
		_totalBattlePoint.Play( showTime );
		while( _totalBattlePoint.isPlaying ) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds( 0.3f );

		//次の目標値
		_nextItem.Play();
		while( _nextItem.isPlaying ) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds( 0.1f );

		//BPランキン
		_rank.Play();
		while( _rank.isPlaying ) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds( 0.2f );

		//ホームランランキング
		_homerunRank.Play();
		while( _homerunRank.isPlaying ) {
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds( 0.2f );

		// Cleared after the call, so a later ShowComplete does not fire it again.
		if( _onComplete != null ) {
			_onComplete();
			_onComplete = null;
		}
	}

	public override void ShowComplete() {
		base.ShowComplete();

		// Stops CoShow and any other coroutine running on this component before the widgets are
		// snapped.
		StopAllCoroutines();

		_title.PlayComplete();
		_nextItem.PlayComplete();
		_rank.PlayComplete();
		_homerunRank.PlayComplete();
		_currentHomerunCount.PlayComplete( 0 );
		_maxHomerunCount.PlayComplete( 0 );
		_getBattlePoint.PlayComplete( 0 );
		_totalBattlePoint.PlayComplete( 0 );

		// Fires only if CoShow had not already finished and called it.
		if( _onComplete != null ) {
			_onComplete();
			_onComplete = null;
		}
	}

	/// <summary>
	/// Clears the callback and state but keeps the cloned widgets for the next Setup.
	/// </summary>
	public override void Format() {
		_onComplete = null;
		_state = null;
		
		base.Format ();
	}
}
