using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// User cheer: raises the user's points by bonusRate percent until expiredAt.
	/// </summary>
	[Serializable]
	public class UserEventCheerDetailData : AbstractEntity
	{
		[JsonProperty("bonus_rate")]
		public int bonusRate;

		[JsonProperty("expired_at"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime expiredAt;
	}
}
