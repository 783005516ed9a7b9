using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Obtero.Models.Data;

namespace Obtero.Common
{
	/// <summary>
	/// マスタデータ: read from the master data JSON that the app ships.
	/// </summary>
	public static class MasterDataManager
	{
		/// <summary>
		/// コレクション
		/// </summary>
		public static List<CollectionData> collections = new List<CollectionData>();

		/// <summary>
		/// Reads every table the JSON holds; a table it lacks is left empty.
		/// </summary>
		public static void LoadResources(string json)
		{
			JObject root = JObject.Parse(json);
			collections = Read<List<CollectionData>>(root, "collections") ?? new List<CollectionData>();
		}

		private static T Read<T>(JObject root, string key) where T : class
		{
			JToken token = root[key];
			return (token == null) ? null : token.ToObject<T>();
		}

		public static CollectionData GetCollection(int collectionId)
		{
			return collections.Find(collection => collection.id == collectionId);
		}

		public static CollectionTaskData GetCollectionTask(int taskId)
		{
			foreach (CollectionData collection in collections)
			{
				CollectionTaskData task = collection.GetCollectionTaskList().Find(t => t != null && t.id == taskId);
				if (task != null)
				{
					return task;
				}
			}
			return null;
		}
	}
}
