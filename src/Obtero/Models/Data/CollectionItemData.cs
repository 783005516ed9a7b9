/*
 * One item of a collection's set, referenced only by its item id.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class CollectionItemData : AbstractEntity
	{
		[JsonProperty("item_id")]
		public int itemId;
	}
}
