using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserGameItemLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;

		[JsonProperty("game_item_id")]
		public int gameItemId;
	}
}
