/*
 * Reply read from JSON that carries the game's innings as a list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class GameInningsResponse : AbstractEntity
	{
		[JsonProperty("innings")]
		public List<GameInningData> innings;
	}
}
