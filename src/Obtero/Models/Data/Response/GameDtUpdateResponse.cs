using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// Game update: the timeline entries added since the last update.
	/// </summary>
	[Serializable]
	public class GameDtUpdateResponse : AbstractEntity
	{
		[JsonProperty("timelines")]
		public List<GameTimelineData> timelines;
	}
}
