using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class SeasonLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;

		/// <summary>
		/// 甲子園の開催中
		/// </summary>
		[JsonProperty("is_koshien_open")]
		[JsonConverter(typeof(BoolConverter))]
		public bool isKoshienOpen;
	}
}
