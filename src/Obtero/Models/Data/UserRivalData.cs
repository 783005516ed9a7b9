using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// The rival the user faces, its level and the life it has left (0 or less when beaten).
	/// </summary>
	[Serializable]
	public class UserRivalData : AbstractEntity
	{
		[JsonProperty("rival")]
		public RivalData rivalData;

		[JsonProperty("level")]
		public RivalLevelData levelData;

		[JsonProperty("remain_life")]
		public int remainLife;
	}
}
