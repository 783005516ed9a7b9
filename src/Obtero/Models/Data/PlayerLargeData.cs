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

		[JsonProperty("name")]
		public string name;

		[JsonProperty("avatar_id")]
		public int avatarId;

		/// <summary>
		/// 守備位置 (FieldingPositionType)
		/// </summary>
		[JsonProperty("position_type")]
		public int positionType;

		[JsonProperty("rank")]
		public int rank;

		[JsonProperty("equipped_item")]
		public EquippedUserGameItemData equippedItem = new EquippedUserGameItemData();
	}
}
