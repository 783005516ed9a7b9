using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// A store product (master data)
	/// </summary>
	[Serializable]
	public class MarketItemLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public int id;

		/// <summary>
		/// ストアの商品ID
		/// </summary>
		[JsonProperty("product_identifier")]
		public string productIdentifier;

		/// <summary>
		/// 価格 (円)
		/// </summary>
		[JsonProperty("price")]
		public int price;
	}
}
