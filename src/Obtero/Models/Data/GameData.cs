using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class GameData : GameMinimumData
	{
		/// <summary>
		/// 本日の対戦カードが決まる前・後
		/// </summary>
		public enum ScheduleStatus
		{
			BeforeMatching,
			AfterMatching,
		}

		[JsonProperty("season_id")]
		public long seasonId;

		[JsonProperty("league_id")]
		public long leagueId;

		/// <summary>
		/// For a Koshien game, its info (null otherwise)
		/// </summary>
		[JsonProperty("koshien_game")]
		public KoshienGameDetailData koshienGame;

		/// <summary>
		/// 対戦相手のチーム
		/// </summary>
		[JsonProperty("other_team")]
		public TeamLargeData otherTeam;
	}
}
