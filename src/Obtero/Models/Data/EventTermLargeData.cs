using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// An event term (a match day), open from startedAt.
	/// </summary>
	[Serializable]
	public class EventTermLargeData : AbstractEntity
	{
		[JsonProperty("event_id")]
		public int eventId;

		[JsonProperty("term_number")]
		public int termNumber;

		[JsonProperty("name")]
		public string name;

		[JsonProperty("started_at"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime startedAt;
	}
}
