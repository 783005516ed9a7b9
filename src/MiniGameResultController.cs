/*
 * Hosts the minigame result screen. Setup picks the result panel for the minigame type and clones
 * it once, adjusts the paper layout for some types, then runs the panel's Setup. Show slides the
 * screen in and, once the slide finishes, plays the panel with the caller's callback, while
 * ShowComplete skips the panel to its end state. ShowCompleteButtons then shows the quit and
 * play-again buttons, the cost and the boss timer, and taps go to the callbacks stored by
 * SetupCompleteButtons. Hide slides the screen out and hides those buttons.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Obtero.Const;
using Obtero.Common;
using Obtero.Models.Data;
using Obtero.Models.State;
using Obtero.Service;
using Beltelio;
using Beltelio.Game;
using Beltelio.Scene;
using Beltelio.Util;
using Beltelio.Network;

public class MiniGameResultController : BaseScript {
	
	[SerializeField] private SlideInOutObject _slide;
	[SerializeField] private MiniGameRaidResult _singleRaidResultPrefab;
	[SerializeField] private MiniGameTeamBattleResult _teamBattleResultPrefab;
	[SerializeField] private MiniGameHomerunResult _homerunResultPrefab;
	[SerializeField] private MiniGameTeamShowdownResult _teamShowdownResultPrefab;
	[SerializeField] private MiniGameCorpsResult _corpsResultPrefab;
	[SerializeField] private MiniGameDuelResult _duelResultPrefab;
	[SerializeField] private Transform _centerPosition;
	[SerializeField] private UISprite _paper;
	[SerializeField] private UISprite _paperBg;
	[SerializeField] private Button _quitButton;
	[SerializeField] private Button _playAgainButton;
	[SerializeField] private NumberImage _needPhysical;
	[SerializeField] private MiniGameResultBonusBalloon _bonusBalloon;
	[SerializeField] private GameObject _buttonsRoot;
	[SerializeField] private MiniGameBossRemainTime _bossRemainTime;
	[SerializeField] private UISprite _completeButtonLabelSprite;
	
	/// <summary>
	/// CompleteSlide starts the panel only while this is false; Setup resets it.
	/// </summary>
	private bool _isSlide = false;
	private MiniGameResultBase _result;
	protected OnCompleteDelegate _onComplete;
	private OnCompleteDelegate _onQuitGame;
	private OnCompleteDelegate _onPlayAgain;

	public override void Awake() {
		base.Awake();
		// Starts slid out, with the slide marked as instant.
		_slide.SlideOut(true);

		// ボタンの押下を受ける
		_playAgainButton.onClick = OnTapPlayAgain;
		_quitButton.onClick = OnTapQuit;
	}
	
	public override void Format()
	{
		base.Format();
		_onQuitGame = null;
		_onPlayAgain = null;
	}
	
	public void Setup(Obtero.Const.EventMinigameType eventType, bool isTalk, bool isWin)
	{
		_isSlide = false;
		
		// The panel is created on the first Setup only. Later calls reuse it whatever eventType
		// is, and only redo the paper layout for Corps or Duel.
		if(_result == null)
		{
			switch(eventType)
			{
			// Both raid types share the raid panel, which branches on the type itself.
			case EventMinigameType.SingleRaid:
			case EventMinigameType.TeamMultiRaid:
				_result = ObjectUtil.CloneGameObject(_singleRaidResultPrefab, transform);
				break;
			case EventMinigameType.TeamBattle:
				_result = ObjectUtil.CloneGameObject(_teamBattleResultPrefab, transform);
				break;
			case EventMinigameType.HomerunDerby:
				_result = ObjectUtil.CloneGameObject(_homerunResultPrefab, transform);
				_paper.transform.localPosition = new Vector3(0f, -25f, 0f);
				_paper.height = 588;
				_paperBg.transform.localPosition = new Vector3(0f, -25f, 0f);
				_paperBg.height = 666;
				break;
			case EventMinigameType.TeamShowdown:
				_result = ObjectUtil.CloneGameObject(_teamShowdownResultPrefab, transform);
				_paper.transform.localPosition = new Vector3(0f, -10f, 0f);
				_paper.height = 544;
				break;
			case EventMinigameType.Corps:
				_result = ObjectUtil.CloneGameObject(_corpsResultPrefab, transform);
				SetupCorpsPaper(isTalk, isWin);
				break;
			case EventMinigameType.Duel:
				_result = ObjectUtil.CloneGameObject(_duelResultPrefab, transform);
				SetupDuelPaper();
				break;
			// Types not listed fall back to the team battle panel.
			default:
				_result = ObjectUtil.CloneGameObject(_teamBattleResultPrefab, transform);
				break;
			}

		}
		else
		{
			if(eventType == EventMinigameType.Corps){
				SetupCorpsPaper(isTalk, isWin);
			}
			else if(eventType == EventMinigameType.Duel){
				SetupDuelPaper();
			}
		}
		// Set before Setup because the raid panel passes it to its next-item widget during Setup.
		_result.centerPosition = _centerPosition.position;
		_result.Setup();
	}
	
	private void SetupCorpsPaper(bool isTalk, bool isWin)
	{
		var corpsState = CorpsLogic.GetState();
		// Talking to an NPC shifts the slide target 110 to the left and centres the buttons;
		// otherwise the buttons shift 110 to the left instead.
		if (isTalk)
		{
			Debug.Log("Talk NPC");
			_slide.Setup(new Vector3(-110f, 0f, 0f));
			if (_buttonsRoot != null)
			{
				_buttonsRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
			}
		}
		else
		{
			Debug.Log("Not Talk NPC");
			_slide.Setup(Vector3.zero);
			if (_buttonsRoot != null)
			{
				_buttonsRoot.transform.localPosition = new Vector3(-110f, 0f, 0f);
			}
		}
		if (isWin)
		{
			_paper.transform.localPosition = new Vector3(0f, -16f, 0f);
			_paper.height = 562;
			_paperBg.transform.localPosition = new Vector3(0f, -7f, 0f);
			_paperBg.height = 618;
			_result.transform.localPosition = new Vector3(0f, 6f, 0f);
		}
		else
		{
			_paper.transform.localPosition = new Vector3(0f, -3f, 0f);
			_paper.height = 462;
			_paperBg.transform.localPosition = new Vector3(0f, 7f, 0f);
			_paperBg.height = 520;
			_result.transform.localPosition = new Vector3(0f, -28f, 0f);
		}
		
		// When the event has BP incentive sections, the paper and its background grow by 60 and
		// the panel moves up by 34, e.g. a win gives paper 622, background 678 and panel y 40.
		var pointList = MasterDataManager.GetEventPointIncentiveSections(corpsState.eventId.Value, EventPointType.BP);
		if (pointList != null && pointList.Count > 0)
		{
			_paper.height += 60;
			_paperBg.height += 60;
			_result.transform.localPosition += new Vector3(0f, 34f, 0f);
		}
	}
	
	private void SetupDuelPaper()
	{
		DuelState duelState = DuelLogic.GetState();
		
		_slide.Setup(new Vector3(-110f, 0f, 0f));
		if (_buttonsRoot != null)
		{
			_buttonsRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		// A bonus rival gets a shorter paper placed higher; the panel sits at y 50 in both cases.
		if(duelState.duelInfo.afterUserRival.rivalData.type == RivalData.Type.Bonus){
			Debug.Log("SetupDuelPaper:Bonus");
			_paper.transform.localPosition = new Vector3(0f, 36f, 0f);
			_paper.height = 542;
			_paperBg.transform.localPosition = new Vector3(0f, 44f, 0f);
			_paperBg.height = 618;
			_result.transform.localPosition = new Vector3(0f, 50f, 0f);
		}else{
			Debug.Log("SetupDuelPaper:Normal");
			_paper.transform.localPosition = new Vector3(0f, -14f, 0f);
			_paper.height = 622;
			_paperBg.transform.localPosition = new Vector3(0f, -6f, 0f);
			_paperBg.height = 678;
			_result.transform.localPosition = new Vector3(0f, 50f, 0f);
		}
	}

	public void Show(OnCompleteDelegate onComplete)
	{
		_onComplete = onComplete;
		gameObject.SetActive(true);
		// Playing the panel waits until the slide-in has finished.
		_slide.SlideIn(false, () => { CompleteSlide(); });
	}
	
	private void CompleteSlide()
	{
		if(!_isSlide)
		{
			_result.Show(_onComplete);
		}
	}
	
	public void ShowComplete()
	{
		// Skip calls the panel's ShowComplete, which for the raid panel also fires the completion
		// callback if it has not fired yet.
		_result.Skip();
	}
	
	public void Hide()
	{
		_slide.SlideOut(false, () => {
			HideCompleteButtions();
			gameObject.SetActive(false);
		});
	}

	public void SetupCompleteButtons(OnCompleteDelegate onPlayAgain, OnCompleteDelegate onQuitGame)
	{
		_onPlayAgain = onPlayAgain;
		_onQuitGame = onQuitGame;
	}
	
	public void ShowCompleteButtons(bool isRivalLevelUp, bool canPlayAgain, bool isKeepLevel, int needPhysical, DateTime? expiredAt)
	{
		// The label sprite is optional; when it is present, isKeepLevel overrides the level-up
		// choice.
		if (_completeButtonLabelSprite != null)
		{
			if (isKeepLevel)
			{
				_completeButtonLabelSprite.spriteName = "btn_vs_again_label_3";	//　ライバルレベル変動がない時は「再戦」固定
			}
			else
			{	
				_completeButtonLabelSprite.spriteName = (isRivalLevelUp)
					? "btn_vs_again_label_2"	//ライバルレベルアップ　「再戦にチャレンジ」
					: "btn_vs_again_label_1";	//　「再戦する」
			}
			
			// スプライトの大きさをピクセル単位に合わせる
			_completeButtonLabelSprite.MakePixelPerfect();
		}

		_quitButton.gameObject.SetActive(true);
		
		//ボタンの状態反映
		_playAgainButton.gameObject.SetActive(canPlayAgain);
		EnableCompleteButtons();

		// The cost is shown negated, e.g. a needPhysical of 10 is displayed as -10.
		_needPhysical.number = -needPhysical;
		_needPhysical.color = Color.white;
		
		// The balloon and the boss timer appear only when play-again is possible. The timer's
		// callback greys the timer and the cost and disables play-again, unless the controller has
		// already been destroyed.
		if(canPlayAgain){
			_bonusBalloon.Setup();
			//ボス討伐時間のチェック
			_bossRemainTime.color = Color.white;
			_bossRemainTime.Show(expiredAt, () =>
				{
					if (!isDestroiedObject)
					{
						_bossRemainTime.color = Color.gray;
						_needPhysical.color = Color.gray;
						_playAgainButton.IsEnabled = false;
					}
				});
		}
	}
	
	/// <summary>
	/// Greys the cost together with the buttons; EnableCompleteButtons reverses this.
	/// </summary>
	public void DisableCompleteButtons()
	{
		_quitButton.IsEnabled = false;
		_playAgainButton.IsEnabled = false;
		_needPhysical.color = Color.gray;
	}
	
	public void EnableCompleteButtons()
	{
		_quitButton.IsEnabled = true;
		_playAgainButton.IsEnabled = true;
		_needPhysical.color = Color.white;
	}
	
	/// <summary>
	/// Runs from Hide's slide-out callback, before the object is deactivated.
	/// </summary>
	private void HideCompleteButtions()
	{
		_quitButton.gameObject.SetActive(false);
		_playAgainButton.gameObject.SetActive(false);
		_bonusBalloon.Hide();
		_bossRemainTime.Hide();
	}
	
	private void OnTapPlayAgain(){
		if(_onPlayAgain != null){ _onPlayAgain(); }
	}
	
	private void OnTapQuit(){
		if(_onQuitGame != null){ _onQuitGame(); }
	}
	
	/// <summary>
	/// Pairs a point change with the products gained; firstProduct and lastProduct return null when
	/// the list is null or empty.
	/// </summary>
	public class GotItemParam
	{
		public long prevPoint;
		public long point;
		public List<ProductEntity> products;
		
		public GotItemParam(){}
		public GotItemParam(long prevPoint, long point, List<ProductEntity> products){
			this.prevPoint = prevPoint;
			this.point = point;
			this.products = products;
		}
		
		public ProductEntity firstProduct
		{
			get {
				return (products != null && products.Count > 0)
					? products[0] : null;
			}
		}
		
		public ProductEntity lastProduct
		{
			get {
				return (products != null && products.Count > 0)
					? products[products.Count-1] : null;
			}
		}
		
	}
	
	/// <summary>
	/// Callback type shared by the result completion and the button taps.
	/// </summary>
	public delegate void OnCompleteDelegate();
}
