using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class GameHistoryResponse : AbstractEntity
	{
		/// <summary>
		/// その日の試合
		/// </summary>
		[JsonProperty("games")]
		public List<GameData> games;

		/// <summary>
		/// Start of the history (the days after it can be asked for)
		/// </summary>
		[JsonProperty("history_start_date"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime historyStartDate;
	}
}
