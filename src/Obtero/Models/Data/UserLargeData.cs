/*
 * User record read from JSON: the user's id and their gold and coin balances.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;

		[JsonProperty("gold")]
		public int gold;

		[JsonProperty("coin")]
		public int coin;
	}
}
