using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// 試合の更新: the timeline entries added since the last update.
	/// </summary>
	[Serializable]
	public class GameDtUpdateResponse : AbstractEntity
	{
		[JsonProperty("timelines")]
		public List<GameTimelineData> timelines;
	}
}
