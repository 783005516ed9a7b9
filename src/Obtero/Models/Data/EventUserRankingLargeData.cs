/*
 * Event user ranking entry, of which only the rank is read from JSON.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class EventUserRankingLargeData : AbstractEntity
	{
		/// <summary>
		/// 順位
		/// </summary>
		[JsonProperty("rank")]
		public int rank;
	}
}
