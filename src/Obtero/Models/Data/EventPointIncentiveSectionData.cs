using System;
using Newtonsoft.Json;
using Obtero.Const;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Event point reward: the product given when the event's points of one type reach point.
	/// </summary>
	[Serializable]
	public class EventPointIncentiveSectionData : AbstractEntity, ProductEntity
	{
		[JsonProperty("event_id")]
		public int eventId;

		[JsonProperty("event_point_type")]
		public EventPointType eventPointType;

		[JsonProperty("point")]
		public long point;

		[JsonProperty("product_type")]
		public int productType;

		[JsonProperty("product_number")]
		public int productNumber;

		[JsonProperty("amount")]
		public int amount;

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
