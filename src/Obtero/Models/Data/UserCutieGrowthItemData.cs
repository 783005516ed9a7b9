/*
 * Pairs the count of a growth item the user holds with that item's master record.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ユーザの育成アイテム
	/// </summary>
	[Serializable]
	public class UserCutieGrowthItemData : AbstractEntity
	{
		[JsonProperty("having_amount")]
		public int havingAmount;

		[JsonProperty("master")]
		public CutieGrowthItemData master;
	}
}
