/*
 * Shows today's games along with the team's season wins, losses and rank, and keeps the rows fresh
 * by polling. InitAsync fetches the list, fills the season score, starts CoUpdateList to build the
 * rows and lets the base scene finish at once; a failed fetch finishes and reports the error.
 * While _isTimer is on, LateUpdate refetches once more than ten seconds have passed and some row
 * reports it needs an update. Any button press that leaves or may leave the scene turns polling
 * off: _isTransition lets only the first row press act until Format clears it or a detail request
 * fails, and _isWaitForChangeScene lets only one footer or back change start, each waiting for a
 * running list build to end.
 */
using System.Collections;
using System.Collections.Generic;
using Beltelio;
using Obtero.Common;
using Obtero.Service;
using UnityEngine;
using Beltelio.Util;

public class GameListScene : SceneRoot
{
	[SerializeField]
	private NumberImage _seasonScoreWinCount;

	[SerializeField]
	private NumberImage _seasonScoreLoseCount;

	[SerializeField]
	private NumberImage _seasonRankingCount;

	[SerializeField]
	private GameObject _seasonRankingUnit;

	[SerializeField]
	private GameObject _seasonNoRanking;

	[SerializeField]
	private ListContainer _listContainer;

	[SerializeField]
	private UIAtlas _buttonAtlas;

	private bool _isUpdateList;
	private bool _isWaitForChangeScene;
	/// <summary>
	/// Makes the slide-in play only on the first build; polled rebuilds replace the rows without
	/// it.
	/// </summary>
	private bool _isListCreated;
	/// <summary>
	/// Turns polling in LateUpdate on; set after each list build and cleared by any button that
	/// leaves or may leave the scene.
	/// </summary>
	private bool _isTimer = false;
	private bool _isTransition;
	/// <summary>
	/// Time of the last build or poll request; LateUpdate measures the ten-second gap from it.
	/// </summary>
	private System.DateTime _lastUpdate = Beltelio.Util.DateTimeUtil.Now;

	public override CommonScene.HeaderType GetHeaderType()
	{
		return CommonScene.HeaderType.Title;
	}

	public override string GetHeader()
	{
		return Localization.instance.Get("header_game_list");
	}

	public override void Format()
	{
		_isTransition = false;
		base.Format();
	}

	public override void InitAsync(System.Action onComplete)
	{
		GameServiceGenerated.New().List(delegate
		{
			var state = GameServiceGenerated.New().GetState();
			// Without ranking data the score widgets keep whatever they showed before.
			if (state.seasonTeamRanking != null)
			{
				_seasonScoreWinCount.SetNumber(state.seasonTeamRanking.win);
				_seasonScoreLoseCount.SetNumber(state.seasonTeamRanking.lose);

				// A rank of zero or less means unranked: the number and its unit hide and the
				// no-ranking mark shows instead.
				if (state.seasonTeamRanking.rank > 0)
				{
					_seasonRankingCount.SetNumber(state.seasonTeamRanking.rank);
					_seasonRankingCount.gameObject.SetActive(true);
					_seasonRankingUnit.SetActive(true);
					_seasonNoRanking.SetActive(false);
				}
				else
				{
					_seasonRankingCount.gameObject.SetActive(false);
					_seasonRankingUnit.SetActive(false);
					_seasonNoRanking.SetActive(true);
				}
			}

			StartCoroutine(CoUpdateList(state));
			// Runs right away, while the rows are still being built by the coroutine.
			base.InitAsync(onComplete);
		}, delegate(Obtero.Models.Data.Metadata meta)
		{
			base.InitAsync(onComplete);
			Singleton<SystemMessageManager>.Instance.HandleError(meta);
		});
	}

	private IEnumerator CoUpdateList(Obtero.Models.State.GameState state)
	{
		while (_isUpdateList)
		{
			yield return 0;
		}
		// Polling pauses during the build, and _lastUpdate restarts the ten-second count.
		_isTimer = false;
		this._lastUpdate = Beltelio.Util.DateTimeUtil.Now;
		_isUpdateList = true;
		var items = new List<ListItemParam>();
		foreach (var data in state.games)
		{
			var param = new TodayGameListItem.GameListItemParam(
				data,
				this.OnClickDataListButton,
				data);
			items.Add(param);
		}
		this._listContainer.Set<TodayGameListItem>(items, true);
		if (!_isListCreated)
		{
			yield return _listContainer.StartSlide(SlideObject.SlideDirection.Left);
			_isListCreated = true;
		}

		_isUpdateList = false;
		// Polling stays off if a button was pressed during the build.
		_isTimer = !_isTransition && !_isWaitForChangeScene;
	}

	void LateUpdate()
	{
		if (_isTimer &&
		    !this.isDestroiedObject)
		{
			System.DateTime now = Beltelio.Util.DateTimeUtil.Now;
			System.TimeSpan span = now - this._lastUpdate;
			// With the last request at 0 s, the first frame after 10 s checks the rows; if none
			// needs updating, _lastUpdate stays put, so the check repeats on every following
			// frame.
			if (span.TotalSeconds > 10)
			{
				bool isNeedUpdate = false;
				var items = _listContainer.items;
				foreach (var item in items)
				{
					TodayGameListItem gameItem = (TodayGameListItem) item;
					if (gameItem != null)
					{
						// Each row's flag is ORed in, so one row needing an update is enough.
						isNeedUpdate |= gameItem.isRequireUpdate;
					}
				}
				if (isNeedUpdate)
				{
					// Reset before sending, so another request waits a further ten seconds even
					// while this one is still out.
					this._lastUpdate = now;
					GameServiceGenerated.New().List(delegate
					{
						// The reply can arrive after the scene is gone, or after a button stopped polling.
						if (!this.isDestroiedObject && this._isTimer)
						{
							StartCoroutine(CoUpdateList(GameServiceGenerated.New().GetState()));
						}
					}, delegate(Obtero.Models.Data.Metadata meta)
					{
						// A failed poll only reports the error; polling stays on and tries again
						// after the next gap.
						Singleton<SystemMessageManager>.Instance.HandleError(meta);
					});
				}
			}
		}
	}

	/// <summary>
	/// Routes a row button the same way as the history scene, with this scene as the return target,
	/// and adds ShowTeam, which opens the other team's page; every press stops polling first.
	/// </summary>
	private void OnClickDataListButton(TodayGameListItem.GameListItemButtonCode code, Obtero.Models.Data.GameData data)
	{
		// 遷移中はボタンを反応しないようにする
		if (_isTransition)
		{
			return;
		}
		_isTransition = true;
		this._isTimer = false;
		switch (code)
		{
			case TodayGameListItem.GameListItemButtonCode.ShowMember:
			{
				CommonScene common = Singleton<SceneManager>.Instance.GetScene<CommonScene>();
				if (common != null)
				{
					common.PlayGameScene(data, null, typeof(GameListScene), true);
				}
			}
			break;
			case TodayGameListItem.GameListItemButtonCode.ShowGame:
			case TodayGameListItem.GameListItemButtonCode.ShowResult:
			{
				CommonScene common = Singleton<SceneManager>.Instance.GetScene<CommonScene>();
				if (common != null)
				{
					common.PlayGameScene(data, null, typeof(GameListScene));
				}
			}
			break;
			case TodayGameListItem.GameListItemButtonCode.ShowResultDetail:
			{
				var state = GameServiceGenerated.New().GetState();
				
				var detail = GameServiceGenerated.New().GetState().SelectGame(data);
				
				GameServiceGenerated.New().Detail(data.id, 0, delegate
				{
					var type = detail.GetResultScene();
					
					detail.playStartScene = typeof(GameListScene);
						
					if (detail.data.koshienGame != null && detail.data.koshienGame.seasonId == MasterDataManager.currentSeason.id)
					{
						KoshienServiceGenerated.New().KoshienTournament(detail.data.seasonId,
						detail.data.leagueId,
						delegate(Obtero.Models.Data.Response.KoshienTournamentResponse content)
						{
							state.koshienData.seasonId = detail.data.seasonId;
							state.koshienData.leagueId = detail.data.leagueId;
							state.koshienData.SetContent(content);
							Singleton<SceneManager>.Instance.ChangeScene(type);
						},
						delegate(Obtero.Models.Data.Metadata meta)
						{
							_isTransition = false;
							_isTimer = true;
							Singleton<SystemMessageManager>.Instance.HandleError(meta);
						});
					}
					else
					{
						if(type == typeof(KoshienResultScene))
						{
							state.koshienData.seasonId = detail.data.seasonId;
							state.koshienData.leagueId = detail.data.leagueId;
						}
						
						Singleton<SceneManager>.Instance.ChangeScene(type);
					}
				},delegate(Obtero.Models.Data.Metadata meta)
				{
					// The scene stays: its buttons and polling work again.
					_isTransition = false;
					_isTimer = true;
					Singleton<SystemMessageManager>.Instance.HandleError(meta);
				});
			}
			break;
			case TodayGameListItem.GameListItemButtonCode.ShowTeam:
			{
				// ShowTeam leaves _isTransition set and polling off, as the scene is expected to
				// change.
				ProfileServiceGenerated.New().GetState().ChangeSceneToTeamTop(data.otherTeam.id, null);
			}
			break;
		}
	}

	/// <summary>
	/// 交流戦用
	/// </summary>
	private void OnInterleagueGameListButtonClick()
	{
		// Goes to the interleague list without adding this scene to the scene history, unlike the
		// history button.
		if (_isWaitForChangeScene)
		{
			return;
		}
		this._isTimer = false;
		_isWaitForChangeScene = true;
		StartCoroutine(CoChangeScene(typeof(InterleagueGameListScene), false));
	}

	private void OnHistoryButtonClick()
	{
		if (_isWaitForChangeScene)
		{
			return;
		}
		this._isTimer = false;
		_isWaitForChangeScene = true;
		StartCoroutine(CoChangeScene(typeof(GameHistoryScene)));
	}

	private IEnumerator CoChangeScene(System.Type sceneType, bool isAddHistory = true)
	{
		// Waits for a running list build and one more frame, then changes scene, passing
		// isAddHistory on, and releases the lock.
		while (_isUpdateList)
		{
			yield return 0;
		}
		yield return 0;
		Singleton<SceneManager>.Instance.ChangeScene(sceneType, null, isAddHistory);
		_isWaitForChangeScene = false;
	}

	private void OnBackButtonClick()
	{
		if (_isWaitForChangeScene)
		{
			return;
		}
		this._isTimer = false;
		_isWaitForChangeScene = true;
		StartCoroutine(CoBackToList());
	}

	private IEnumerator CoBackToList()
	{
		while (_isUpdateList)
		{
			yield return 0;
		}
		yield return 0;
		Singleton<SceneManager>.Instance.BackScene();
		_isWaitForChangeScene = false;
	}

	protected override CommonScene.NaviType GetNaviType()
	{
		return CommonScene.NaviType.NaviWithBack;
	}

	public override CommonScene.NaviTab GetNaviTab()
	{
		return CommonScene.NaviTab.Town;
	}

	public override void OnGlobalNaviBack()
	{
		// The global back shares the footer back button's lock and polling stop.
		this.OnBackButtonClick();
	}

	protected override FooterParam GetFooterParam()
	{

		// The history button is always in the footer; during an interleague season a second button
		// to the interleague list is added beside it.
		var historyButton = new Button.ButtonParams(
			"btn_sub_brown_txt_history",
			this.OnHistoryButtonClick,
			SeId.Button,
			false,
			_buttonAtlas,
			"btn_footer_brown",
			_buttonAtlas);

		if (MasterDataManager.currentSeason.IsInterleague())
		{
			var interleagueButton = new Button.ButtonParams(
				"btn_sub_txt_today_showcase_game_priority",
				() => this.OnInterleagueGameListButtonClick(),
				SeId.Button,
				false,
				_buttonAtlas,
				"btn_footer_priority",
				_buttonAtlas);

			
			return new FooterParam(CommonScene.FooterType.HighWithoutBackground, false, true, historyButton, interleagueButton);
		}
		else
		{
			return new FooterParam(CommonScene.FooterType.HighWithoutBackground, false, true, historyButton);
		}
	}
}
