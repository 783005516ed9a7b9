/*
 * Pairs the count of a cure item the user holds with that item's master record.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ユーザの回復アイテム
	/// </summary>
	[Serializable]
	public class UserCutieCureItemData : AbstractEntity
	{
		[JsonProperty("having_amount")]
		public int havingAmount;

		[JsonProperty("master")]
		public CutieCureItemData master;
	}
}
