/*
 * Season record read from JSON: id, whether koshien is open, and the season type. isKoshienOpen is
 * read through BoolConverter.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class SeasonLargeData : AbstractEntity
	{
		/// <summary>
		/// Values follow declaration order, League 0 and Interleague 1, so reordering them changes
		/// how numeric JSON maps onto them.
		/// </summary>
		public enum SeasonType
		{
			League,
			Interleague,
		}

		[JsonProperty("id")]
		public long id;

		/// <summary>
		/// 甲子園の開催中
		/// </summary>
		[JsonProperty("is_koshien_open")]
		[JsonConverter(typeof(BoolConverter))]
		public bool isKoshienOpen;

		[JsonProperty("season_type")]
		public SeasonType seasonType;

		/// <summary>
		/// 交流戦のシーズン
		/// </summary>
		public bool IsInterleague()
		{
			return seasonType == SeasonType.Interleague;
		}
	}
}
