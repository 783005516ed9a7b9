/*
 * Koshien game details, of which only the season id is read from JSON.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class KoshienGameDetailData : AbstractEntity
	{
		[JsonProperty("season_id")]
		public long seasonId;
	}
}
