/*
 * A collection task read from JSON: its own id, the id of the collection it belongs to, and the
 * number of sets it needs.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class CollectionTaskData : AbstractEntity
	{
		[JsonProperty("id")]
		public int id;

		[JsonProperty("collection_id")]
		public int collectionId;

		/// <summary>
		/// 達成に必要なセット数
		/// </summary>
		[JsonProperty("amount")]
		public int amount;
	}
}
