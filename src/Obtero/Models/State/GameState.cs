using System;
using System.Collections.Generic;
using Beltelio.Util;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Models.State
{
	/// <summary>
	/// Game state: the games listed, the game selected with what has been read of it, and the first
	/// game's fixed values.
	/// </summary>
	[Serializable]
	public class GameState
	{
		/// <summary>
		/// 一試合の詳細
		/// </summary>
		[Serializable]
		public class GameDetailData
		{
			public GameData data;

			public List<GameTeamData> teams = new List<GameTeamData>();

			public List<GameInningData> innings = new List<GameInningData>();

			public List<GameTimelineData> timelines = new List<GameTimelineData>();

			public GameYellResponse yell;

			/// <summary>
			/// 応援した日時 (DateTimeUtil.Null: なし)
			/// </summary>
			public DateTime yelledAt;

			public GameSetSkillResponse setSkill;

			/// <summary>
			/// Scene the play started from (where it goes back to), and the innings to play
			/// </summary>
			public Type playStartScene;

			public bool playDecideMemberOnly;

			public int playStartInning = 1;

			public int playEndInning;

			public bool isPlayBattingOrder;

			/// <summary>
			/// Own team's half of the inning (from the detail)
			/// </summary>
			public IdentityGameInningType identityGameInningType;

			/// <summary>
			/// Result scene: Koshien's for a Koshien game, else the game result.
			/// </summary>
			public Type GetResultScene()
			{
				return data.koshienGame != null ? typeof(KoshienResultScene) : typeof(GameResultScene);
			}

			/// <summary>
			/// The tutorial's timeline entries come without a time; each gets the current time.
			/// </summary>
			public void GameTutorialTimelineDateTimeUpdate()
			{
				foreach (GameTimelineData timeline in timelines)
				{
					if (timeline.createdAt == DateTimeUtil.Null)
					{
						timeline.createdAt = DateTimeUtil.Now;
					}
				}
			}
		}

		public TutorialFirstGameInfoData tutorialFirstGameInfoData;

		public GamePlayingInfoResponse playingInfo;

		public List<GameData> games = new List<GameData>();

		/// <summary>
		/// Own team's record this season (null until the list is read)
		/// </summary>
		public TeamRankingNormalData seasonTeamRanking;

		/// <summary>
		/// 履歴に見ている日の試合と、履歴の始まり
		/// </summary>
		public List<GameData> historys;

		public DateTime historyStartDate;

		public GameDetailData selectedGameDetail;

		/// <summary>
		/// 本日の対戦カードが決まる前・後
		/// </summary>
		public GameData.ScheduleStatus scheduleStatus;

		/// <summary>
		/// 表示する甲子園
		/// </summary>
		public KoshienData koshienData = new KoshienData();

		/// <summary>
		/// 試合シーンで最初に開く画面
		/// </summary>
		public GameMainScene.SceneView mainSceneView;

		/// <summary>
		/// Today's game not yet over (null: none)
		/// </summary>
		public GameData GetInSessionGameCheckTime()
		{
			DateTime today = DateTimeUtil.Now.Date;
			return games.Find(game => game.gameStatus < GameMinimumData.GameStatus.AfterAwardGained && game.playAt.Date == today);
		}

		/// <summary>
		/// That game's detail if it is the one selected (null otherwise)
		/// </summary>
		public GameDetailData GetShownGame(GameData data)
		{
			return selectedGameDetail != null && selectedGameDetail.data.id == data.id ? selectedGameDetail : null;
		}

		/// <summary>
		/// That game becomes the selected one, with nothing read of it yet.
		/// </summary>
		public GameDetailData SelectGame(GameData data)
		{
			selectedGameDetail = new GameDetailData { data = data };
			return selectedGameDetail;
		}
	}
}
