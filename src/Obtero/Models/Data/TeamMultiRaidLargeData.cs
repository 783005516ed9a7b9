/*
 * Team multi-raid entity read from JSON: the raid itself and the life it has left.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class TeamMultiRaidLargeData : AbstractEntity
	{
		/// <summary>
		/// チームマルチレイドのボスと残り体力
		/// </summary>
		[JsonProperty("multi_raid")]
		public RaidData multiRaid;

		[JsonProperty("remain_life")]
		public int remainLife;
	}
}
