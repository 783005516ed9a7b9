using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// A raid boss (single or team multi-raid): its life, and the bonus points for felling it.
	/// </summary>
	[Serializable]
	public class RaidData : AbstractEntity
	{
		[JsonProperty("id")]
		public int id;

		[JsonProperty("event_id")]
		public int eventId;

		[JsonProperty("life")]
		public int life;

		[JsonProperty("point")]
		public long point;
	}
}
