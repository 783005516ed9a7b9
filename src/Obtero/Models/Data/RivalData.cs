using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// A duel rival: a normal rival gives level rewards; a bonus rival does not.
	/// </summary>
	[Serializable]
	public class RivalData : AbstractEntity
	{
		public enum Type
		{
			Normal,
			Bonus,
		}

		[JsonProperty("id")]
		public int id;

		[JsonProperty("type")]
		public Type type;
	}
}
