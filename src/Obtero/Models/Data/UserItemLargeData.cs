/*
 * A held item read from JSON: the item id and how many of it the user has.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ユーザの所持アイテム
	/// </summary>
	[Serializable]
	public class UserItemLargeData : AbstractEntity
	{
		[JsonProperty("item_id")]
		public int itemId;

		[JsonProperty("having_amount")]
		public int havingAmount;
	}
}
