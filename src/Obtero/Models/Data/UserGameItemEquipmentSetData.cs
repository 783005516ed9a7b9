using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ゲームアイテムの装備セット
	/// </summary>
	[Serializable]
	public class UserGameItemEquipmentSetData : AbstractEntity
	{
		[JsonProperty("name")]
		public string name;

		[JsonProperty("is_equipped")]
		public bool isEquipped;

		[JsonProperty("user_items")]
		public List<UserEquipmentSetGameItemData> userItems = new List<UserEquipmentSetGameItemData>();
	}
}
