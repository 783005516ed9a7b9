/*
 * Shows the games played on a chosen day, with a row of day tabs running back from yesterday.
 * InitAsync fetches yesterday's history, builds the day tabs with CoCalendarList, then builds the
 * game rows with CoUpdateList, and only then lets the base scene finish; a failed fetch finishes
 * at once and reports the error. Picking a tab sets _selectDate and refetches through GetHistory,
 * which rebuilds only the game rows. Both list coroutines wait while _isUpdateList is set,
 * _isTransition lets only the first row press act, and _isWaitForChangeScene lets repeated back
 * presses start just one return.
 */
using System.Collections;
using System.Collections.Generic;
using Beltelio;
using Obtero.Common;
using Obtero.Service;
using UnityEngine;

public class GameHistoryScene : SceneRoot
{
	public delegate void UpdateListCallback();

	[SerializeField]
	private ListContainer _listContainer;

	[SerializeField]
	private ListContainer _calendarContainr;

	[SerializeField]
	private TabController _calenderTabController;

	[SerializeField]
	private UILabel _headerDay;


	/// <summary>
	/// The day whose games are shown; InitAsync resets it to one day before now, and a tab press
	/// replaces it with that tab's date.
	/// </summary>
	private System.DateTime _selectDate = System.DateTime.Now;
	private bool _isUpdateList;
	private bool _isWaitForChangeScene;
	private bool _isTransition;
	
	public override CommonScene.HeaderType GetHeaderType()
	{
		return CommonScene.HeaderType.Title;
	}

	public override string GetHeader()
	{
		return Localization.instance.Get("header_game_history");
	}

	public override void Init()
	{
		base.Init();
		// Each tab press reloads the game list for that tab's date.
		_calenderTabController.onSelectTab = OnSelectDay;
	}

	public override void Format()
	{
		// Clears the press lock so row buttons respond again once the scene is formatted anew.
		_isTransition = false;
		base.Format();
	}

	public override void InitAsync(System.Action onComplete)
	{
		_selectDate = Beltelio.Util.DateTimeUtil.Now;
		// Starts one day before now, keeping the time of day; the header shows month and day, and
		// the request sends the same day as year-month-day.
		_selectDate = _selectDate.AddDays(-1);
		_headerDay.text = _selectDate.ToString("MM月dd日");

		// On success the steps nest: tabs first, then rows, and only after both does the base
		// InitAsync get onComplete, so the scene is not reported ready before its lists exist.
		GameServiceGenerated.New().History(_selectDate.ToString("yyyy-MM-dd"), delegate
		{
			StartCoroutine(CoCalendarList(delegate
			{
				StartCoroutine(CoUpdateList(delegate
				{
					base.InitAsync(onComplete);
				}));
			}));
		}, delegate(Obtero.Models.Data.Metadata meta)
		{
			// On failure the scene still completes loading before the error is shown.
			base.InitAsync(onComplete);

			Singleton<SystemMessageManager>.Instance.HandleError(meta);
		});
	}

	/// <summary>
	/// Refetches games for _selectDate and rebuilds the rows only; on failure the error is shown
	/// and the old rows stay.
	/// </summary>
	public void GetHistory()
	{
		_headerDay.text = _selectDate.ToString("MM月dd日");

		GameServiceGenerated.New().History(_selectDate.ToString("yyyy-MM-dd"), delegate
		{
			StartCoroutine(CoUpdateList(null));
		}, delegate(Obtero.Models.Data.Metadata meta)
		{
			Singleton<SystemMessageManager>.Instance.HandleError(meta);
		});
	}

	private IEnumerator CoUpdateList(UpdateListCallback callback)
	{
		// Polls once a frame while another build runs, so two builds do not fill the container
		// together.
		while (_isUpdateList)
		{
			yield return 0;
		}
		// Reads the history that the last History call stored in the service state; a null history
		// gives an empty list.
		var state = GameServiceGenerated.New().GetState();

		_isUpdateList = true;
		var items = new List<ListItemParam>();
		if (state.historys != null)
		{
			foreach (var data in state.historys)
			{
				var param = new GameListItem.GameListItemParam(
					data,
					this.OnClickDataListButton,
					data);
				items.Add(param);
			}
		}
		_listContainer.Set<GameListItem>(items, true);

		// One frame lets the new rows exist before the table is repositioned and slid in from the
		// left.
		yield return 0;
		_listContainer.table.Reposition();
		yield return _listContainer.StartSlide(SlideObject.SlideDirection.Left);

		// Cleared only after the slide ends, before the callback runs.
		_isUpdateList = false;
		if (callback != null)
		{
			callback();
		}
	}

	private void OnSelectDay(int tabIndex)
	{
		// The tab's GameCalenderItem, on the same object, holds the date that becomes the selected
		// day.
		GameCalenderItem calenderButton = _calenderTabController.GetTab(tabIndex).gameObject.GetComponent<GameCalenderItem>();

		_selectDate = calenderButton.date;
	
		GetHistory();
	}
	
	private IEnumerator CoCalendarList(UpdateListCallback callback)
	{
		while (_isUpdateList)
		{
			yield return 0;
		}

		var state = GameServiceGenerated.New().GetState();
		
		// A copy of the selected day that the loop steps back one day at a time.
		System.DateTime date = new System.DateTime(_selectDate.Ticks);

		var items = new List<ListItemParam>();

		int count = 0;

		// Adds one tab per day, newest first, while the day is still after historyStartDate. With
		// a start exactly three days earlier, the selected day and the two before it are added; a
		// start on or after the selected day adds none, and more than 60 days stops at 61 tabs.
		while (state.historyStartDate < date)
		{			
			items.Add(new ListItemParam(new System.DateTime(date.Ticks)));

			count++;

			if (count > 60)
			{
				break;
			}
			else
			{
				date = date.AddDays(-1);
			}

		}


		_calendarContainr.Set<GameCalenderItem>(items, true);

		// Registers each built item's tab, then shows the first, newest, tab.
		foreach(GameCalenderItem cal in _calendarContainr.items)
		{
			_calenderTabController.Add(cal.tabItem);
		}
		_calenderTabController.ChangeTabView(0, true);		

		_isUpdateList = false;
		if (callback != null)
		{
			callback();
		}
	}

	/// <summary>
	/// Routes a row button: ShowMember, ShowGame and ShowResult pass the game to
	/// CommonScene.PlayGameScene with this scene as its return target, ShowMember also passing
	/// true; ShowResultDetail loads the game detail before changing scene.
	/// </summary>
	private void OnClickDataListButton(GameListItem.GameListItemButtonCode code, Obtero.Models.Data.GameData data)
	{
		// 遷移中はボタンを反応しないようにする
		if(_isTransition)
		{
			return;
		}
		// Stays set until Format runs again or a result request below fails, so only the first
		// click acts.
		_isTransition = true;
		
		switch (code)
		{
			case GameListItem.GameListItemButtonCode.ShowMember:
			{
				CommonScene common = Singleton<SceneManager>.Instance.GetScene<CommonScene>();
				if (common != null)
				{
					common.PlayGameScene(data, null, typeof(GameHistoryScene), true);
				}
			}
			break;
			case GameListItem.GameListItemButtonCode.ShowGame:
			case GameListItem.GameListItemButtonCode.ShowResult:
			{
				CommonScene common = Singleton<SceneManager>.Instance.GetScene<CommonScene>();
				if (common != null)
				{
					common.PlayGameScene(data, null, typeof(GameHistoryScene));
				}
			}
			break;
			case GameListItem.GameListItemButtonCode.ShowResultDetail:
			{
				var state = GameServiceGenerated.New().GetState();

				// Selects the game in the state, then fetches its detail; the result scene is
				// chosen from the detail once it arrives.
				var detail = GameServiceGenerated.New().GetState().SelectGame(data);
				
				GameServiceGenerated.New().Detail(data.id, 0, delegate
				{
					var type = detail.GetResultScene();
					
					detail.playStartScene = typeof(GameHistoryScene);
						
					// A game whose koshienGame belongs to the current season needs its tournament
					// loaded into koshienData before the scene changes; otherwise only a
					// KoshienResultScene gets the season and league ids.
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
					_isTransition = false;
					Singleton<SystemMessageManager>.Instance.HandleError(meta);
				});
			}
			break;
		}
	}

	private IEnumerator CoBackToList()
	{
		// Waits for any list build to finish and one more frame before going back, then allows
		// another back press.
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
		if (_isWaitForChangeScene)
		{
			return;
		}
		_isWaitForChangeScene = true;
		StartCoroutine(CoBackToList());
	}
}
