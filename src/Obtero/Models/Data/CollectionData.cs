using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Collection master: the items that make one set, and the tasks counted in sets.
	/// </summary>
	[Serializable]
	public class CollectionData : AbstractEntity
	{
		[JsonProperty("id")]
		public int id;

		[JsonProperty("name")]
		public string name;

		[JsonProperty("collection_items")]
		public List<CollectionItemData> collectionItems = new List<CollectionItemData>();

		[JsonProperty("collection_tasks")]
		public List<CollectionTaskData> collectionTasks = new List<CollectionTaskData>();

		public List<CollectionItemData> GetCollectionItemList()
		{
			return collectionItems;
		}

		public List<CollectionTaskData> GetCollectionTaskList()
		{
			return collectionTasks;
		}
	}
}
