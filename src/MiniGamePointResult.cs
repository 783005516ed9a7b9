using System.Collections;
using UnityEngine;
using Beltelio.Util;
using Obtero.Models.State;

/// <summary>
/// Result screen with the raid screen's title, gained points, total and rank parts, read from the
/// mini-game state. The parts are cloned on the first Setup and reused.
/// </summary>
public class MiniGamePointResult : MiniGameResultBase {

	private MiniGameResultTitle _title;
	private MiniGameResultTotalBattlePoint _totalBattlePoint;
	private MiniGameResultGetBattlePoint _getBattlePoint;
	private MiniGameResultRank _rank;

	[SerializeField] private MiniGameResultTitle _titlePrefab;
	[SerializeField] private MiniGameResultTotalBattlePoint _totalBattlePointPrefab;
	[SerializeField] private MiniGameResultGetBattlePoint _getBattlePointPrefab;
	[SerializeField] private MiniGameResultRank _rankPrefab;

	public override void Setup()
	{
		base.Setup();
		if(_title == null){ _title = ObjectUtil.CloneGameObject(_titlePrefab, transform); }
		if(_totalBattlePoint == null){ _totalBattlePoint = ObjectUtil.CloneGameObject(_totalBattlePointPrefab, transform); }
		if(_getBattlePoint == null){ _getBattlePoint = ObjectUtil.CloneGameObject(_getBattlePointPrefab, transform); }
		if(_rank == null){ _rank = ObjectUtil.CloneGameObject(_rankPrefab, transform); }

		_title.transform.localPosition = new Vector3(0f, 185f, 0f);
		_totalBattlePoint.transform.localPosition = new Vector3(-15f, -15f, 0f);
		_getBattlePoint.transform.localPosition = new Vector3(10f, 25f, 0f);
		_rank.transform.localPosition = new Vector3(0f, -230f, 0f);

		MiniGameState state = MiniGameHelper.GetMiniGameState();
		_getBattlePoint.Setup(state.miniGame.gotUserPoint);
		_totalBattlePoint.Setup(state.miniGame.initUserPoint, state.miniGame.totalUserPoint);
		// As the raid screen: a rank change needs both rankings, else the no-rank view is shown.
		if(state.miniGame.rankingBefore != null && state.miniGame.rankingAfter != null){
			_rank.Setup(state.miniGame.rankingBefore.rank, state.miniGame.rankingAfter.rank);
		}else{
			_rank.SetupNoRank();
		}
	}

	/// <summary>
	/// Order: title, gained points, total, rank, then onComplete once.
	/// </summary>
	protected override IEnumerator CoShow(MiniGameResultController.OnCompleteDelegate onComplete)
	{
		_onComplete = onComplete;
		float showTime = 0.3f;

		_title.Play();
		while(_title.isPlaying){
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(0.1f);
		_getBattlePoint.Play(showTime);

		_totalBattlePoint.Play(showTime);
		while(_totalBattlePoint.isPlaying){
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(0.1f);
		_rank.Play();
		while(_rank.isPlaying){
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds(0.2f);
		CallComplete();
	}

	/// <summary>
	/// Stops the sequence and shows every part's final state.
	/// </summary>
	public override void ShowComplete()
	{
		base.ShowComplete();
		StopAllCoroutines();
		_title.PlayComplete();
		_getBattlePoint.PlayComplete();
		_totalBattlePoint.PlayComplete();
		_rank.PlayComplete();
		CallComplete();
	}

	private void CallComplete()
	{
		if(_onComplete != null){
			_onComplete();
			_onComplete = null;
		}
	}
}
