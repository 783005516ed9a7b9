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
		/// 甲子園の試合なら、その情報 (null otherwise)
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
