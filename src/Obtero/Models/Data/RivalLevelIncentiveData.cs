using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Rival level reward: the product given for beating a rival at level.
	/// </summary>
	[Serializable]
	public class RivalLevelIncentiveData : AbstractEntity, ProductEntity
	{
		[JsonProperty("event_id")]
		public int eventId;

		[JsonProperty("rival_id")]
		public int rivalId;

		[JsonProperty("level")]
		public int level;

		[JsonProperty("product_type")]
		public int productType;

		[JsonProperty("product_number")]
		public int productNumber;

		[JsonProperty("amount")]
		public int amount;

		/// <summary>
		/// 獲得条件: "Beat level 3"
		/// </summary>
		public string GetConditionText()
		{
			return string.Format(Localization.instance.Get("rival_level_incentive_condition"), level);
		}

		public string GetThumbName()
		{
			return "product_" + productType + "_" + productNumber;
		}

		public int GetAmount()
		{
			return amount;
		}
	}
}
