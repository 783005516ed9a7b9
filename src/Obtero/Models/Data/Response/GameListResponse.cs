/*
 * Game list reply read from JSON. The games list has no initializer, so it stays null when the
 * games key is absent, and callers must check it before iterating.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class GameListResponse : AbstractEntity
	{
		[JsonProperty("games")]
		public List<GameData> games;

		/// <summary>
		/// 本日の対戦カードが決まる前・後
		/// </summary>
		[JsonProperty("schedule_status")]
		public GameData.ScheduleStatus scheduleStatus;

		/// <summary>
		/// 自チームの今シーズンの成績
		/// </summary>
		[JsonProperty("season_team_ranking")]
		public TeamRankingNormalData seasonTeamRanking;
	}
}
