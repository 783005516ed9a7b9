using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// Result of a cheer, with the game's update
	/// </summary>
	[Serializable]
	public class GameYellResponse : GameDtUpdateResponse
	{
		/// <summary>
		/// チームの応援数
		/// </summary>
		[JsonProperty("yell_count")]
		public int yellCount;
	}
}
