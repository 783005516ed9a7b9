/*
 * Practice raid entity read from JSON, holding the raid data and the life left.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserRaidLargeData : AbstractEntity
	{
		/// <summary>
		/// 練習レイドのボスと残り体力
		/// </summary>
		[JsonProperty("raid")]
		public RaidData raidData;

		[JsonProperty("remain_life")]
		public int remainLife;
	}
}
