/*
 * Builds and animates the raid result panel for both single raids and team multi-raids. Setup
 * creates the child widgets from their prefabs on the first call and positions them. It then reads
 * the remaining boss life, the raid point and whether this player felled the boss from the raid or
 * practice state, and primes each widget with those values. CoShow plays the widgets one after
 * another, while ShowComplete puts them straight into their end states, so Setup must run before
 * either. Both paths fire the stored completion callback once and then clear it.
 */
using System.Collections;
using UnityEngine;
using Beltelio;
using Beltelio.Scene;
using Beltelio.Util;
using Obtero.Const;
using Obtero.Common;
using Obtero.Models.State;
using Obtero.Service;
using Holoville.HOTween;

public class MiniGameRaidResult : MiniGameResultBase {

	private MiniGameResultTitle _title;
	private MiniGameHitPointGaugeResult _gauge;
	private MiniGameResultTotalBattlePoint _totalBattlePoint;
	private MiniGameResultGetBattlePoint _getBattlePoint;
	private MiniGameResultRank _rank;
	private MiniGameResultItem _nextItem;
	private MiniGameResultWinBonus _winBonus;
	private GameObject _line1;
	private GameObject _line2;

	[SerializeField] private MiniGameResultTitle _titlePrefab;
	[SerializeField] private MiniGameHitPointGaugeResult _gaugePrefab;
	[SerializeField] private MiniGameResultTotalBattlePoint _totalBattlePointPrefab;
	[SerializeField] private MiniGameResultGetBattlePoint _getBattlePointPrefab;
	[SerializeField] private MiniGameResultRank _rankPrefab;
	[SerializeField] private MiniGameResultItem _nextItemPrefab;
	[SerializeField] private MiniGameResultWinBonus _winBonusPrefab;
	[SerializeField] private GameObject _linePrefab;

	/// <summary>
	/// Holds the gauge tween started in CoShow so ShowComplete can kill it; it stays null for team
	/// multi-raids, which never start one.
	/// </summary>
	private Tweener _tweener = null;

	private MiniGameState _state;
	private int _raidRemainLife = 0;
	private bool _isDestroyUser;
	private long _raidPoint;

	public override void Setup()
	{
		base.Setup();
		// The null checks make Setup repeatable: each child is cloned on the first call and reused
		// on every later call.
		if(_title == null){ _title = ObjectUtil.CloneGameObject(_titlePrefab, transform); }
		if(_gauge == null){ _gauge = ObjectUtil.CloneGameObject(_gaugePrefab, transform); }
		if(_totalBattlePoint == null){ _totalBattlePoint = ObjectUtil.CloneGameObject(_totalBattlePointPrefab, transform); }
		if(_getBattlePoint == null){ _getBattlePoint = ObjectUtil.CloneGameObject(_getBattlePointPrefab, transform); }
		if(_rank == null){ _rank = ObjectUtil.CloneGameObject(_rankPrefab, transform); }
		if(_nextItem == null){ _nextItem = ObjectUtil.CloneGameObject(_nextItemPrefab, transform); }
		if(_winBonus == null){ _winBonus = ObjectUtil.CloneGameObject(_winBonusPrefab, transform); }
		if(_line1 == null){ _line1 = ObjectUtil.CloneGameObject(_linePrefab, transform); }
		if(_line2 == null){ _line2 = ObjectUtil.CloneGameObject(_linePrefab, transform); }
		
		_title.transform.localPosition = new Vector3(0f, 185f, 0f);
		_gauge.transform.localPosition = new Vector3(0f, 95f, 0f);
		_totalBattlePoint.transform.localPosition = new Vector3(-15f, -15f, 0f);
		_getBattlePoint.transform.localPosition = new Vector3(10f, 25f, 0f);
		_rank.transform.localPosition = new Vector3(0f, -230f, 0f);
		_nextItem.transform.localPosition = new Vector3(-60f, -100f, 0f);
		_winBonus.transform.localPosition = new Vector3(-55f, 95f, 0f);
		_line1.transform.localPosition = new Vector3(0f, -40f, 0f);
		_line2.transform.localPosition = new Vector3(0f, -170f, 0f);

		// データの取得
		_state = MiniGameHelper.GetMiniGameState();
		int strongestLife = 0;
		// Starts true because only the team branch reads isDestroyUser; for other raids a fallen
		// boss always counts as felled by this player.
		_isDestroyUser = true;
		switch (_state.miniGame.eventMinigameType)
		{
			case EventMinigameType.TeamMultiRaid:
			{
				RaidTeamState raidState = RaidTeamService.New().GetState();
				_raidRemainLife = raidState.teamMultiRaidAfter.remainLife;
				_raidPoint = raidState.teamMultiRaid.multiRaid.point;
				_isDestroyUser = raidState.isDestroyUser;
				// In both branches the gauge maximum is the life of the event's strongest boss,
				// taken from master data.
				strongestLife = MasterDataManager.GetStrongestMultiRaid(_state.eventId.Value).life;
				break;
			}
			default:
			{
				PracticeState practiceState = PracticeService.New().GetState();
				_raidRemainLife = practiceState.raidInfo.userRaidAfter.remainLife;
				_raidPoint = practiceState.raidInfo.userRaid.raidData.point;
				strongestLife = MasterDataManager.GetStrongestRaid(_state.eventId.Value).life;
				break;
			}
		}
		_gauge.largestHitPoint = strongestLife;
		_gauge.Setup();

		
		// Team multi-raids set the gauge straight to the remaining life without the slow slider,
		// because CoShow skips the gauge animation for them.
		if(_state.miniGame.eventMinigameType == EventMinigameType.TeamMultiRaid)
		{
			_gauge.currentPoint = _raidRemainLife;
			_gauge.UseSlowSlider(false);
		}
		
		_totalBattlePoint.Setup(_state.miniGame.initUserPoint, _state.miniGame.totalUserPoint);
		
		// リザルト結果表示
		if (_raidRemainLife <= 0 && _isDestroyUser)
		{
			// 通常時はボーナスが貢献度から差し引かれる
			_getBattlePoint.Setup(_state.miniGame.gotUserPoint - _raidPoint);
		}
		else
		{
			// Otherwise the full gotUserPoint is shown. In the felled case above, the raid point
			// is subtracted first because CoShow adds it back after the bonus animation, e.g. 1200
			// got with a raid point of 200 starts at 1000 and ends at 1200.
			_getBattlePoint.Setup(_state.miniGame.gotUserPoint);
		}
		
		// The controller sets centerPosition before it calls Setup, so the next-item widget
		// receives the real position here.
		_nextItem.centerPosition = centerPosition;
		_nextItem.Setup(_state.miniGame.GetNextIncentive(), _state.miniGame.GetIncentiveList());
		// A rank change is shown only when both the before and after rankings exist; if either is
		// missing, the no-rank display is used.
		if(_state.miniGame.rankingBefore != null && _state.miniGame.rankingAfter != null){
			_rank.Setup(_state.miniGame.rankingBefore.rank, _state.miniGame.rankingAfter.rank);
		}else{
			_rank.SetupNoRank();
		}
	}

	protected override IEnumerator CoShow(MiniGameResultController.OnCompleteDelegate onComplete)
	{
		_onComplete = onComplete;
		// Sets the count-up duration in seconds shared by the get-point, gauge and total-point
		// animations.
		float showTime = 0.3f;
		
		_title.Play();
		// Each widget's isPlaying flag is polled once a frame, so the next widget starts only
		// after this one ends.
		while(_title.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.1f);
		_getBattlePoint.Play(showTime);
		
		if(_state.miniGame.eventMinigameType != EventMinigameType.TeamMultiRaid)
		{
			_gauge.UseSlowSlider(true);
			// Non-team raids animate the gauge to the remaining life over showTime.
			_tweener = _gauge.To(_raidRemainLife, showTime);
			
			float pitch = SeId.GaugeUp.GetMinPitch();
			float pitchMax = SeId.GaugeUp.GetMaxPitch();
			float pitchUp = SeId.GaugeUp.GetUpPitch();
			// While the tween runs, the gauge sound replays every 0.02 s, and its pitch rises by
			// one step each time until it reaches or passes the maximum.
			while(_tweener != null && !_tweener.isComplete)
			{
				SoundManager.Instance.PlaySEByEffect(SeId.GaugeUp, 1, EffectSESourceIndex.Index1, pitch);
				if(pitch < pitchMax){ pitch += pitchUp; }
				
				yield return new WaitForSeconds(0.02f);
			}
			
			yield return new WaitForSeconds(0.3f);
		}

		if (_raidRemainLife <= 0)
		{
			yield return new WaitForSeconds(0.1f);	
			
			_gauge.ShowCover();
			// If a teammate felled the boss, only the teammate text is shown and no bonus is
			// added.
			if(_state.miniGame.eventMinigameType == EventMinigameType.TeamMultiRaid && !_isDestroyUser)
			{
				// 他の人が倒している時
				_winBonus.ShowTxtWinTeammate();
				_gauge.HidePointNumber();
				yield return new WaitForSeconds(0.1f);	
			}
			else
			{
				// When this player felled the boss, the bonus is shown, flown to the get-point
				// widget and added there, which restores the amount subtracted in Setup.
				_winBonus.ShowTxtWin();
				yield return new WaitForSeconds(0.1f);	
				_gauge.HidePointNumber();
			
				_winBonus.Setup(_raidPoint);
				yield return StartCoroutine(_winBonus.coShowBonusPoint());
			
				yield return new WaitForSeconds(0.3f);	
				yield return StartCoroutine(_winBonus.CoShootPoint(_getBattlePoint.transform.position));
			
				SoundManager.Instance.PlaySE(SeId.GaugeUp);
				_getBattlePoint.AddPoint(_raidPoint);
			
				yield return new WaitForSeconds(0.3f);	
			}
		}

		_totalBattlePoint.Play(showTime);
		while(_totalBattlePoint.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.3f);
		_nextItem.Play();
		while(_nextItem.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.1f);
		_rank.Play();
		while(_rank.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		
		yield return new WaitForSeconds(0.2f);
		// The callback is cleared after firing, so it runs once even if ShowComplete is reached
		// afterwards.
		if(_onComplete != null){
			_onComplete();
			_onComplete = null;
		}
	}

	public override void ShowComplete()
	{
		base.ShowComplete();
		// Stops CoShow mid-sequence so it cannot keep changing the widgets after they are set to
		// their end states.
		StopAllCoroutines();
		
		if(_tweener != null)
		{
			_tweener.Kill();
		}
		// Sets the gauge directly, because the killed tween may have stopped partway.
		_gauge.currentPoint = _raidRemainLife;
		_title.PlayComplete();
		_nextItem.PlayComplete();
		_rank.PlayComplete();
		
		// A fallen boss ends covered without its point number, with the teammate's text if another
		// player felled it, as in CoShow.
		if (_raidRemainLife <= 0)
		{
			_gauge.ShowCover();
			_gauge.HidePointNumber();
			if (!_isDestroyUser) { _winBonus.ShowTxtWinTeammate(); }
		}
		// 倒しているときのみ、貢献度にボーナスポイント込みでポイント表示
		if (_raidRemainLife <= 0 && _isDestroyUser)
		{
			// Passing the raid point makes up for the amount subtracted in Setup, so the final
			// figure equals gotUserPoint.
			_getBattlePoint.PlayComplete(_raidPoint);
			_winBonus.ShowTxtWin(false);
		}
		else
		{
			_getBattlePoint.PlayComplete();
		}
		
		_totalBattlePoint.PlayComplete();
		// Fires the callback only if CoShow has not already fired and cleared it.
		if(_onComplete != null){
			_onComplete();
			_onComplete = null;
		}
	}
	
	public override void Format()
	{
		// Drops the state and the tween reference, but keeps the child widgets so the next Setup
		// reuses them.
		_state = null;
		_tweener = null;
		base.Format();
	}
}
