/*
 * Team record read from JSON, with win and lose counts and a rank; GameState keeps it as the
 * season record.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class TeamRankingNormalData : AbstractEntity
	{
		[JsonProperty("win")]
		public int win;

		[JsonProperty("lose")]
		public int lose;

		/// <summary>
		/// 順位 (0: まだ順位なし)
		/// </summary>
		[JsonProperty("rank")]
		public int rank;
	}
}
