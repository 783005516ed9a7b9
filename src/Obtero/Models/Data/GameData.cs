using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class GameData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;
	}
}
