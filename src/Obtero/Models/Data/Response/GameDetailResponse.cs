using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class GameDetailResponse : AbstractEntity
	{
		[JsonProperty("game")]
		public GameData game;

		/// <summary>
		/// Own team's half (Nope: the user's team is not in the game)
		/// </summary>
		[JsonProperty("identity_game_inning_type")]
		public IdentityGameInningType identityGameInningType;
	}
}
