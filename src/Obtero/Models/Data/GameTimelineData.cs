using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// A game timeline entry (createdAt is DateTimeUtil.Null until it is given a time)
	/// </summary>
	[Serializable]
	public class GameTimelineData : AbstractEntity
	{
		[JsonProperty("message")]
		public string message;

		[JsonProperty("created_at"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime createdAt;
	}
}
