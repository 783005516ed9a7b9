using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class GameListResponse : AbstractEntity
	{
		[JsonProperty("games")]
		public List<GameData> games;
	}
}
