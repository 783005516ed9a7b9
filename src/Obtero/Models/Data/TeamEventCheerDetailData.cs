using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class TeamEventCheerDetailData : AbstractEntity
	{
		/// <summary>
		/// Team cheer: raises the team's points by bonusRate percent until expiredAt.
		/// </summary>
		[JsonProperty("bonus_rate")]
		public int bonusRate;

		[JsonProperty("expired_at"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime expiredAt;
	}
}
