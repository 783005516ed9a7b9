/*
 * A named game-item equipment set read from JSON, with its set number, equipped flag and the items
 * in it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ゲームアイテムの装備セット
	/// </summary>
	[Serializable]
	public class UserGameItemEquipmentSetData : AbstractEntity, UserEquipmentSetEntity
	{
		[JsonProperty("name")]
		public string name;

		[JsonProperty("set_number")]
		public int setNumber { get; set; }

		[JsonProperty("is_equipped")]
		public bool isEquipped { get; set; }

		/// <summary>
		/// Starts as an empty list, so a reply without user_items leaves no items instead of null.
		/// </summary>
		[JsonProperty("user_items")]
		public List<UserEquipmentSetGameItemData> userItems = new List<UserEquipmentSetGameItemData>();
	}
}
