/*
 * Builds and animates the result screen after a duel mini game. Setup reads the duel state once
 * and fills the life gauge, the point counters, the team duel points, the ranking, the reward and
 * the ability widgets. It also copies the remaining life and the destroy bonus into fields. CoShow
 * plays these widgets one after another, may run the win bonus, the reward animation and the
 * rank-up popup, and ends by calling ShowComplete. ShowComplete, reached from CoShow or from Skip,
 * stops the coroutines and tween, snaps each widget to its final value, and chains
 * DoAfterSkipReward and DoAfterSkipPlayRankup, which fire the completion callback. The shared
 * _progression field keeps a reward or rank-up that CoShow already showed from being shown again.
 */
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Obtero;
using Obtero.Common;
using Obtero.Const;
using Obtero.Models.Data;
using Obtero.Models.State;
using Beltelio;
using Beltelio.Util;
using UnityEngine;

public class MiniGameDuelResult : MiniGameResultBase
{
    /// <summary>
    /// Steps of the show in order. Skip and ShowComplete compare these with &lt; and &gt;=, so the
    /// member order matters, and a new step must go where it occurs in CoShow.
    /// </summary>
    private enum Progression
    {
        BeforeShow,
        BeforePlayReward,
        PlayingReward,
        AfterPlayReward,
        AfterPlayRankup,
    }

    [SerializeField] private MiniGameResultTitle _title;
    [SerializeField] private MiniGameHitPointGaugeResult _gauge;
    [SerializeField] private MiniGameResultWinBonusWithTimeUp _winBonus;
    [SerializeField] private MiniGameResultGetBattlePoint _getBattlePoint;
    [SerializeField] private MiniGameResultTotalBattlePoint _totalPersonalBattlePoint;
    [SerializeField] private GameObject _hasValueGetDuelPointRoot;//値があるリザルト
    [SerializeField] private GameObject _noValueGetDuelPointRoot;//値がないリザルト
    [SerializeField] private GameObject _hasValueTotalDuelPointRoot;//値があるリザルト
    [SerializeField] private GameObject _noValueTotalDuelPointRoot;//値がないリザルト
    [SerializeField] private MiniGameResultPoint _getDuelGamePoint;
    [SerializeField] private UILabel _getDuelPointSuffix;
    [SerializeField] private UILabel _gameIndex;
    [SerializeField] private MiniGameResultPoint _totalBattingPoint;
    [SerializeField] private MiniGameResultPoint _totalPitchingPoint;

	[SerializeField] private MiniGameResultRewardItemAnimationController _resultRewardItem;
	[SerializeField] private PracticeAbilityViewer _abilityViewer;
    [SerializeField] private MiniGameResultRank _userRank;
    [SerializeField] private MiniGameResultGetAbilityAnimation _gotAbilityAnimation;
    [SerializeField] private GameObject _afterRewardItems;
    [SerializeField] private GameObject _abilityTarget;
    [SerializeField] private ColorObject _alphaShield;

    /// <summary>
    /// Current step, set by Setup, by CoShow and by the completion chain. It decides whether a skip
    /// is allowed and whether the reward or rank-up still has to be shown.
    /// </summary>
    private Progression _progression;
    private DuelState _state;
    /// <summary>
    /// Gauge tween, kept so ShowComplete can kill it mid-run.
    /// </summary>
    private Tweener _tweener;
    private Coroutine _showCoroutine;
    /// <summary>
    /// The win bonus coroutines are kept so ShowComplete can stop them when the show is cut short
    /// during the bonus.
    /// </summary>
    private IEnumerator _winBonusShowPoint = null;
    private IEnumerator _winBonusShootPoint = null;

    /// <summary>
    /// Local position reapplied to the ability target on every Setup.
    /// </summary>
    private Vector3 _abilityTargetPosition = new Vector3(22.0f,-40.0f,0.0f);

    /// <summary>
    /// Copied in Setup from the after-play rival. CoShow and ShowComplete both branch on whether it
    /// is zero or less, which is the case where the destroy bonus is awarded.
    /// </summary>
    private int _remainLife = 0;
    private int _pointBonus = 0;

    private bool _skipAbility = false;
    /// <summary>
    /// Set by ShowComplete and cleared at the end of DoAfterSkipPlayRankup, so Skip is ignored
    /// while the completion chain waits on the reward or rank-up popup.
    /// </summary>
    private bool _isProgressComplete = false;

    public override void Setup()
    {
        // Reset first so a Skip before Show is refused, even if Setup returns early below.
        _progression = Progression.BeforeShow;

        base.Setup();
        _state = DuelLogic.GetState();

        // Without mini game data nothing else is set up, and the widgets keep whatever they showed
        // before.
        if (_state.miniGame == null)
        {
            Debug.LogError("state.minigame is null");
            return;
        }

        EventTermLargeData lastOpenTermLargeData = _state.miniGame.GetLastOpenTermData();
		DuelInfo duelInfo = _state.duelInfo;

        UserRivalData beforeRival = _state.duelInfo.beforeUserRival;
        UserRivalData afterRival = _state.duelInfo.afterUserRival;

        // 【ライフゲージ】ボーナスポイント、残り個数 
        RivalLevelData levelData = afterRival.levelData;
        _remainLife = afterRival.remainLife;
        if (levelData != null)
        {
            // Bonus for destroying the rival. It is taken out of the gained point shown below and
            // added back during the show.
            _pointBonus = levelData.destroyBonusPoint;
        }
        else
        {
            _pointBonus = 0;
            Debug.LogError("level Data is null");
        }

		// ゲージに表示するために最大体力を検索する
		RivalLevelData strongestRivalLevelData = MasterDataManager.GetStrongestRival(_state.eventId.Value);
		// If no strongest rival is found, the gauge keeps its previous largestHitPoint.
		if (strongestRivalLevelData != null) {
			_gauge.largestHitPoint = strongestRivalLevelData.life;
		}
		// ライフゲージを設定
		// 最大数で初期化
        _gauge.Setup(beforeRival.levelData.level, beforeRival.levelData.life, beforeRival.remainLife, beforeRival.rivalData.type != RivalData.Type.Bonus);

        // 【BATTLE】現在の、プレイ前のポイント
        long initPoint = 0;
        // The starting point only counts when play began in the term that is now last open;
        // otherwise it stays 0 and the whole term total counts as gained. For example, a term
        // total of 1500 with an init point of 1000 in the same term gives 500 gained, and 1500 if
        // the term changed.
        if (_state.miniGame.initTermNumber == lastOpenTermLargeData.termNumber)
        {
            initPoint = _state.miniGame.initUserPoint;
        }
        _totalPersonalBattlePoint.Setup(initPoint, _state.miniGame.GetTermTotalPoint(EventPointType.BP, lastOpenTermLargeData.termNumber));
        
        // 【ポイント獲得】今回獲得したポイント
        long getPoint = _state.miniGame.GetTermTotalPoint(EventPointType.BP, lastOpenTermLargeData.termNumber) - initPoint;
        // When the rival was destroyed the bonus is subtracted here, because CoShow adds it back
        // with AddPoint after the bonus animation. For example, 500 gained with a 200 bonus starts
        // at 300 and ends at 500.
        if(_remainLife <= 0) {
            _getBattlePoint.Setup(getPoint - _pointBonus);
        }
        else {
            _getBattlePoint.Setup(getPoint);
        }

		// Only the batting and pitching duel types set a suffix; for any other type the label
		// keeps its text.
		if( duelInfo.miniGameType == MinigameType.Batting ){
			_getDuelPointSuffix.text = Localization.instance.Get( "duel_minigame_result_get_batting" );
		} else if( duelInfo.miniGameType == MinigameType.PitchingDuel ){
			_getDuelPointSuffix.text = Localization.instance.Get( "duel_minigame_result_get_pitching" );
		}
		
		// Without team duel points, the no-value roots are shown and none of the duel point
		// widgets are set up.
		if( duelInfo.teamEventDuelPoint != null ){
			_hasValueTotalDuelPointRoot.SetActive( true );
			_noValueTotalDuelPointRoot.SetActive( false );
			_hasValueGetDuelPointRoot.SetActive( true );
			_noValueGetDuelPointRoot.SetActive( false );

			_gameIndex.text = string.Format (Localization.instance.Get( "duel_minigame_result_game_index" ), StringUtil.StrConvNumToWide( duelInfo.teamEventDuelPoint.gameNumber ));

			// The gain for this game is the larger of the two additional points, counted up from
			// 0.
			long bonusPoint = System.Math.Max (duelInfo.additionalBattingPoint, duelInfo.additionalPitchingPoint);
			_getDuelGamePoint.Setup (0, bonusPoint);

			// Only the total for the played type counts up, from its value minus this game's
			// addition to its full value. The other total is shown fixed in black.
			if( duelInfo.miniGameType == MinigameType.Batting ){
				_totalBattingPoint.Setup( duelInfo.teamEventDuelPoint.battingPoint - duelInfo.additionalBattingPoint, duelInfo.teamEventDuelPoint.battingPoint );
				_totalPitchingPoint.SetupStatic( duelInfo.teamEventDuelPoint.pitchingPoint, Color.black );
			} else if( duelInfo.miniGameType == MinigameType.PitchingDuel ){
				_totalBattingPoint.SetupStatic( duelInfo.teamEventDuelPoint.battingPoint, Color.black );
				_totalPitchingPoint.Setup( duelInfo.teamEventDuelPoint.pitchingPoint - duelInfo.additionalPitchingPoint, duelInfo.teamEventDuelPoint.pitchingPoint );
			} else{
				_totalBattingPoint.SetupStatic( duelInfo.teamEventDuelPoint.battingPoint, Color.black );
				_totalPitchingPoint.SetupStatic( duelInfo.teamEventDuelPoint.pitchingPoint, Color.black );
			}
		}else{
			_hasValueTotalDuelPointRoot.SetActive( false );
			_noValueTotalDuelPointRoot.SetActive( true );
			_hasValueGetDuelPointRoot.SetActive( false );
			_noValueGetDuelPointRoot.SetActive( true );
		}

		// ランキング
		Color upColor = new Color( 1.0f, 0.258f, 0.0f );
		// An unchanged or lower rank is shown in black.
		Color onColor = Color.black;
		
		_userRank.gameObject.SetActive( true );
		
		// このチームの試合日のランキング
		string rankingTitle = string.Format( Localization.instance.Get( "minigame_result_ranking_team_battle" ),  duelInfo.GetLastOpenTermName() );
		_userRank.SetTitle(rankingTitle );
		if( duelInfo.rankingBefore != null && duelInfo.rankingAfter != null )
		{
			_userRank.Setup( duelInfo.rankingBefore.rank, duelInfo.rankingAfter.rank, false );
			// A smaller rank number is better, so a change such as 120 to 85 shows the current
			// rank in upColor.
			if( duelInfo.rankingBefore.rank > duelInfo.rankingAfter.rank )
			{
				_userRank.SetCurrentRankColor (upColor);
			}else{
				_userRank.SetCurrentRankColor (onColor);
			}
		}
		else
		{
			// ランキングデータが準備できていなければ隠す
			_userRank.SetupNoRank();
		}

        // リセットされて初めてレベルアップしたらプレゼントを表示
        if (afterRival.rivalData.type == RivalData.Type.Normal)
        {
            // Normal rivals keep the reward block at its base position and show the reward item.
            _afterRewardItems.transform.localPosition = Vector3.zero;
            _resultRewardItem.gameObject.SetActive(true);

            // Without level data (logged above) no reward can be looked up, so none is set.
            RivalLevelIncentiveData nextRivalLevelIncentiveData = levelData == null ? null : MasterDataManager.GetNextRivalLevelIncentiveProducts(duelInfo.eventId, levelData.rivalId, levelData.level);
            // A destroyed rival gets the previous level's reward with the flag true, plus the next
            // level's reward and condition, or empty text if there is none. Otherwise the previous
            // reward is shown alone, with the flag false, and only when a next reward exists.
            if (levelData != null && afterRival.remainLife <= 0)
            {
                RivalLevelIncentiveData beforeData = 
                    MasterDataManager.GetBeforeRivalLevelIncentiveProducts(duelInfo.eventId, levelData.rivalId, levelData.level);
                string nextConditionText = nextRivalLevelIncentiveData != null ? nextRivalLevelIncentiveData.GetConditionText() : string.Empty;
                _resultRewardItem.Setup(beforeData, beforeData.GetConditionText(), true, nextRivalLevelIncentiveData, nextConditionText);
            }
            else if (nextRivalLevelIncentiveData != null)
            {
                RivalLevelIncentiveData beforeData =
                    MasterDataManager.GetBeforeRivalLevelIncentiveProducts(duelInfo.eventId, levelData.rivalId, levelData.level);
                _resultRewardItem.Setup(beforeData, beforeData.GetConditionText(), false, null, string.Empty);
            }
        }
        else if (afterRival.rivalData.type == RivalData.Type.Bonus)
        {
            // Bonus rivals hide the reward item and move the following items up by 90 to take its
            // place.
            _afterRewardItems.transform.localPosition = new Vector3(0.0f, 90.0f, 0.0f);
            _resultRewardItem.gameObject.SetActive(false);
        }

        // 【アビリティ】獲得ポイントなど
        AbilityType abilityType = _state.abilityType.Value;
        int upperAbility = _state.player.GetUpperAbility(abilityType);
        int startAbility = _state.beforePlayer.GetAbilityValue(abilityType);
        int endAbility = _state.player.GetAbilityValue(abilityType);
        float startPercent = _state.beforePlayer.GetAbilityGaugePercent(abilityType);
        // Whole ability levels gained plus the final gauge fraction. For example, going from 50 to
        // 52 with the gauge at 0.3 gives 2.3.
        float endPercent = (endAbility - startAbility) + _state.player.GetAbilityGaugePercent(abilityType);

        // Cleared on every Setup; CoShow stops waiting for the ability animation once this is set.
        _skipAbility = false;

        _abilityViewer.Set(abilityType, startAbility, endAbility, upperAbility, startPercent, endPercent);
        _gotAbilityAnimation.Setup(abilityType, _state.additionalAbilityPoint);
        _abilityTarget.transform.localPosition = _abilityTargetPosition;
        _alphaShield.gameObject.SetActive(false);
    }

    // 表示
    public override Coroutine Show(MiniGameResultController.OnCompleteDelegate onComplete)
    {
        // The handle is kept so ShowComplete can stop this coroutine when skipping.
        _showCoroutine = StartCoroutine(CoShow(onComplete));
        return _showCoroutine;
    }
    protected override IEnumerator CoShow(MiniGameResultController.OnCompleteDelegate onComplete)
    {
        _onComplete = onComplete;

		// From here on, Skip is accepted.
		_progression = Progression.BeforePlayReward;

        float showTime = 0.3f;

        // Title 表示
        _title.Play();
        // Each stage starts a widget, polls isPlaying once per frame, then pauses briefly before
        // the next stage.
        while (_title.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.1f);

        // GetBattlePoint 表示
        _getBattlePoint.Play(showTime);
        while (_getBattlePoint.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.3f);

        // ガウジ増える
        _gauge.UseSlowSlider(true);
        // The gauge moves to the remaining life over showTime using the slow slider.
        _tweener = _gauge.To(_remainLife, showTime);
        // ゲージSE
        float pitch = SeId.GaugeUp.GetMinPitch();
        float pitchMax = SeId.GaugeUp.GetMaxPitch();
        float pitchUp = SeId.GaugeUp.GetUpPitch();
        // While the tween runs, a gauge sound plays every 0.02 seconds. Its pitch rises by pitchUp
        // per tick and stops rising once it reaches pitchMax.
        while (_tweener != null && !_tweener.isComplete)
        {
            SoundManager.Instance.PlaySEByEffect(SeId.GaugeUp, 1, EffectSESourceIndex.Index1, pitch);
            if (pitch < pitchMax) pitch += pitchUp;
            yield return new WaitForSeconds(0.02f);
        }

        yield return new WaitForSeconds(0.3f);

        // Win bonus stage, run only when the rival was destroyed: cover the gauge, show the win
        // text, replace the gauge numbers with the bonus, fly it to the gained point label and add
        // it there.
        if (_remainLife <= 0)
        {
            // BONUS 表示
            yield return new WaitForSeconds(0.1f);
            // カバー表示
            _gauge.ShowCover();
            _winBonus.ShowTxtWin(true);
            yield return new WaitForSeconds(0.1f);
            // ポイント数値を消す
            _gauge.HidePointNumber();
            // ボーナスポイントを表示
            _winBonus.Setup(_pointBonus);
            // The coroutine is stored in its field as it starts, so ShowComplete can stop it.
            yield return StartCoroutine(_winBonusShowPoint = _winBonus.coShowBonusPoint());
            yield return new WaitForSeconds(0.3f);
            // ボーナスポイント数値を移動して、持ち点に加える
            yield return StartCoroutine(_winBonusShootPoint = _winBonus.CoShootPoint(_getBattlePoint.transform.position));
            // SE
            SoundManager.Instance.PlaySE(SeId.GaugeUp, 0);
            // 持ち点の加算
            _getBattlePoint.AddPoint(_pointBonus);

            yield return new WaitForSeconds(0.3f);
        }

        // BATTLEポイント の増加フェーズ
        _totalPersonalBattlePoint.Play(showTime);
        while (_totalPersonalBattlePoint.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.1f);


        // このピッチャーのポイントの増加フェーズ
		DuelInfo info = _state.duelInfo;
		// The team duel stages run only when there are team duel points, matching what Setup
		// prepared. A type other than batting or pitching animates only the gain for this game.
		if( info.teamEventDuelPoint != null ){
			// 今回の試合でもらえたポイントを加算
			_getDuelGamePoint.Play(showTime);
			while (_getDuelGamePoint.isPlaying)
			{
				yield return new WaitForEndOfFrame();
			}
			yield return new WaitForSeconds(0.3f);

			// 今回の試合の日のチーム合計点が増える
			if( info.miniGameType == MinigameType.Batting ){
				_totalBattingPoint.Play( showTime );
				while( _totalBattingPoint.isPlaying )
				{
					yield return new WaitForEndOfFrame ();
				}
				yield return new WaitForSeconds( 0.3f );
			} else if( info.miniGameType == MinigameType.PitchingDuel ){
				_totalPitchingPoint.Play( showTime );
				while( _totalPitchingPoint.isPlaying )
				{
					yield return new WaitForEndOfFrame ();
				}
				yield return new WaitForSeconds( 0.3f );
			}

		}
        // プレゼント最大まで到達したら表示
        UserRivalData afterRival = _state.duelInfo.afterUserRival;
        // If the reward is already playing, wait for it to leave that state instead of starting it
        // again.
        if (_progression == Progression.PlayingReward)
        {
            while (_progression == Progression.PlayingReward)
            {
                yield return 0;
            }
        }
        else if (afterRival.rivalData.type == RivalData.Type.Normal && afterRival.remainLife <= 0)
        {
            // The reward plays only for a destroyed Normal rival, and PlayingReward blocks Skip
            // until its callback fires.
            _progression = Progression.PlayingReward;

            bool isPlayingGift = true;
            _resultRewardItem.Play(() => 
            {
                isPlayingGift = false;
            });
            while(isPlayingGift)
            {
                yield return null;
            }

            // AfterPlayReward tells ShowComplete not to play the reward a second time.
            _progression = Progression.AfterPlayReward;
            yield return new WaitForSeconds(0.2f);
        }

        yield return StartCoroutine(_gotAbilityAnimation.CoPlay());

        bool waiting = true;
        _abilityViewer.PlayAbilityUp(null, () =>
        {
            waiting = false;
        });
        // Waits for the ability animation callback, or stops early once _skipAbility is set.
        while (waiting && _skipAbility == false)
        {
            yield return 0;
        }

        if (_state.isRankup)
        {
            // The shield fades in behind the rank-up popup and fades out after the popup closes.
            ShowAlphaShield();

            bool isPlayingRankup = true;
            PlayerRankupPopupWindow.Open(_state.beforePlayer, _state.player, () =>
            {
                isPlayingRankup = false;
            }, new Vector3(-1000, -1000, 0));
            while (isPlayingRankup)
            {
                yield return null;
            }


            // AfterPlayRankup tells ShowComplete not to reopen the popup and turns Skip into a
            // no-op.
            _progression = Progression.AfterPlayRankup;
            yield return new WaitForSeconds(0.2f);

            HideAlphaShield();
        }

        // 順位表示
        _userRank.Play();
        while (_userRank.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForSeconds(0.2f);

        // Ends through the same completion path as a skip. Because the reward and rank-up are
        // already marked done, ShowComplete only snaps the widgets and calls back.
        ShowComplete();
    }

    // プレゼント動画の途中ではスキップしない
    public override void Skip()
    {
        // Ignored while a completion chain started by ShowComplete is still waiting on the reward
        // or rank-up popup.
        if (_isProgressComplete) return;
        // Skip acts once CoShow has started, except while the reward plays and after the rank-up.
        if (_progression == Progression.PlayingReward ||
            _progression < Progression.BeforePlayReward ||
            _progression >= Progression.AfterPlayRankup)
        {
            return;
        }
        ShowComplete();
    }

    // 全アニメーションを表示し終わった状態
    public override void ShowComplete()
    {
        // Set first, so a Skip arriving during the chain below does nothing.
        _isProgressComplete = true;

        base.ShowComplete();

        // The main show, the two win bonus coroutines and the gauge tween are all stopped, so
        // nothing keeps moving the widgets after they are snapped below.
        if (_showCoroutine != null)
        {
            StopCoroutine(_showCoroutine);
            _showCoroutine = null;
        }

        if (_winBonusShowPoint != null)
        {
            StopCoroutine(_winBonusShowPoint);
            _winBonusShowPoint = null;
        }

        if (_winBonusShootPoint != null)
        {
            StopCoroutine(_winBonusShootPoint);
            _winBonusShootPoint = null;
        }

        if (_tweener != null)
        {
            _tweener.Kill();
            _tweener = null;
        }

        // The gauge jumps to the remaining life, and the slow slider is set to 0.
        _gauge.currentPoint = _remainLife;
        _gauge.SetSlowGaugeValue(0.0f);

        _title.PlayComplete();

        // For a destroyed rival, the gauge is put in the state the bonus stage ends in, and the
        // gained point is completed with the bonus passed in. Otherwise 0 is passed.
        if (_remainLife <= 0)
		{
			_gauge.ShowCover();
            _winBonus.ShowTxtWin(false);
			_gauge.HidePointNumber();
			_getBattlePoint.PlayComplete (_pointBonus);
       }
        else
        {
            // 持ち点
            _getBattlePoint.PlayComplete(0);
        }

        _totalPersonalBattlePoint.PlayComplete(0);

		if( _state.duelInfo.teamEventDuelPoint != null ){
			// 今回の試合
			_getDuelGamePoint.PlayComplete( 0 );
			// 今回の試合の日のチーム合計
			DuelInfo info = _state.duelInfo;
			if( info.miniGameType == MinigameType.Batting ){
				_totalBattingPoint.PlayComplete( 0 );
			} else if( info.miniGameType == MinigameType.PitchingDuel ){
				_totalPitchingPoint.PlayComplete( 0 );
			}
		}



        // プレゼント
        // プレゼント最大まで到達したら表示
        UserRivalData afterRival = _state.duelInfo.afterUserRival;
        // The reward starts here only if CoShow has not reached it, and the rest of the completion
        // waits for its callback. Otherwise completion continues at once.
        if (_progression < Progression.PlayingReward && 
            afterRival.rivalData.type == RivalData.Type.Normal && 
            afterRival.remainLife <= 0)
        {
            _progression = Progression.PlayingReward;
            _resultRewardItem.Play(() =>
            {
                _progression = Progression.AfterPlayReward;

                DoAfterSkipReward();
            });
        }
        else
        {
            DoAfterSkipReward();
        }

    }

    /// <summary>
    /// Second step of completion. It snaps the ability viewer, then opens the rank-up popup if
    /// CoShow has not already shown it, and continues only after the popup closes.
    /// </summary>
    private void DoAfterSkipReward()
    {
        // アビリティ
        _abilityViewer.SetResult();

        if (_progression < Progression.AfterPlayRankup && _state.isRankup)
        {
            ShowAlphaShield();
            PlayerRankupPopupWindow.Open(_state.beforePlayer, _state.player, () =>
            {
                _progression = Progression.AfterPlayRankup;

                DoAfterSkipPlayRankup();

                HideAlphaShield();
            }, new Vector3(-1000, -1000, 0));
        }
        else
        {
            DoAfterSkipPlayRankup();
        }
    }
    /// <summary>
    /// Last step of completion. It marks the show finished, snaps the rank, fires the callback once
    /// and clears _isProgressComplete, so a later completion can run.
    /// </summary>
    private void DoAfterSkipPlayRankup()
    {
        _progression = Progression.AfterPlayRankup;

        // 順位
        _userRank.PlayComplete();

        // 終了のコール
        if (_onComplete != null)
        {
            _onComplete();
            _onComplete = null;
        }

        _isProgressComplete = false;
    }

    /// <summary>
    /// The shield starts fully transparent and fades to 0.8 alpha over 0.3 seconds.
    /// </summary>
    public void ShowAlphaShield()
    {
        _alphaShield.alpha = 0.0f;
        _alphaShield.ChangeAlpha(0.8f, 0.3f, null);
        _alphaShield.gameObject.SetActive(true);
    }
    public void HideAlphaShield()
    {
        // Deactivation waits for the fade-out to finish; the null check covers the shield being
        // destroyed before the fade ends.
        _alphaShield.ChangeAlpha(0.0f, 0.3f, () =>
        {
            if (_alphaShield.gameObject != null)
            {
                _alphaShield.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Drops the callback and every coroutine and tween handle, then resets the gained point
    /// widget. The progression, life and bonus fields are left for Setup to set again.
    /// </summary>
    public override void Format()
    {
        base.Format();

        _onComplete = null;
        _showCoroutine = null;
        _winBonusShowPoint = null;
        _winBonusShootPoint = null;
        _tweener = null;

        _getBattlePoint.Reset();
    }
}
