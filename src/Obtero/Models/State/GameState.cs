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

		public GameDetailData selectedGameDetail;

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
