using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class PlayerLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;

		[JsonProperty("user_id")]
		public long userId;

		[JsonProperty("stamina")]
		public int stamina;
	}
}
