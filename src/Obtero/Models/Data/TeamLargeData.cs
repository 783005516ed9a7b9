/*
 * Team record read from JSON: a long id, full and short names, and prefecture and block given as
 * plain integer ids.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class TeamLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;

		[JsonProperty("name")]
		public string name;

		[JsonProperty("short_name")]
		public string shortName;

		/// <summary>
		/// 都道府県
		/// </summary>
		[JsonProperty("prefecture")]
		public int prefecture;

		/// <summary>
		/// 地区
		/// </summary>
		[JsonProperty("block_id")]
		public int blockId;
	}
}
