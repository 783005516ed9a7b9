using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Beltelio.Util
{
	/// <summary>
	/// Keeps objects as JSON files, "name.json" in the app's data folder.
	/// </summary>
	public static class JsonExporter
	{
		private static string FilePath(string name)
		{
			return Path.Combine(Application.persistentDataPath, name + ".json");
		}

		public static void ExportJsonFile(string name, object data)
		{
			File.WriteAllText(FilePath(name), JsonConvert.SerializeObject(data));
		}

		/// <summary>
		/// The file read as T; default when there is no such file.
		/// </summary>
		public static T ImportJsonFile<T>(string name)
		{
			string path = FilePath(name);
			return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : default(T);
		}

		public static void DeleteJsonFile(string name)
		{
			File.Delete(FilePath(name));
		}
	}
}
