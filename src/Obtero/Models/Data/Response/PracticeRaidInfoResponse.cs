/*
 * JSON reply with two UserRaidLargeData snapshots, so callers can compare a raid's state across
 * one attack.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class PracticeRaidInfoResponse : AbstractEntity
	{
		/// <summary>
		/// 攻撃前・攻撃後のユーザの練習レイド情報
		/// </summary>
		[JsonProperty("user_raid")]
		public UserRaidLargeData userRaid;

		[JsonProperty("user_raid_after")]
		public UserRaidLargeData userRaidAfter;
	}
}
