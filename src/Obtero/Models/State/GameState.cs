using System;
using System.Collections.Generic;
using Beltelio.Util;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Models.State
{
	/// <summary>
	/// 試合の状態: the games listed, the game selected with what has been read of it, and the first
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
			/// 再生を始めたシーン (where it goes back to), and the innings to play
			/// </summary>
			public Type playStartScene;

			public bool playDecideMemberOnly;

			public int playStartInning = 1;

			public int playEndInning;

			public bool isPlayBattingOrder;

			/// <summary>
			/// 自チームの攻守 (from the detail)
			/// </summary>
			public IdentityGameInningType identityGameInningType;

			/// <summary>
			/// 試合結果のシーン: Koshien's for a Koshien game, else the game result.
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
		/// 自チームの今シーズンの成績 (null until the list is read)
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
		/// 本日の、まだ終わっていない試合 (null: none)
		/// </summary>
		public GameData GetInSessionGameCheckTime()
		{
			DateTime today = DateTimeUtil.Now.Date;
			return games.Find(game => game.gameStatus < GameMinimumData.GameStatus.AfterAwardGained && game.playAt.Date == today);
		}

		/// <summary>
		/// その試合が選ばれていれば、その詳細 (null otherwise)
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
