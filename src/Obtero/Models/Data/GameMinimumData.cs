using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class GameMinimumData : AbstractEntity
	{
		/// <summary>
		/// How far a game is, in order (compared by order): the awards are given once the last inning is
		/// played, then the game ends.
		/// </summary>
		public enum GameStatus
		{
			BeforeDecideStartingMember,
			AfterDecideStartingMember,
			WaitingInning,
			PlayInning,
			WaitingDeploy,
			AfterAwardGained,
			EndGame,
		}

		[JsonProperty("id")]
		public long id;

		[JsonProperty("game_status")]
		public GameStatus gameStatus;

		[JsonProperty("play_at"), JsonConverter(typeof(DateTimeConverter))]
		public DateTime playAt;

		/// <summary>
		/// Innings ended (0: none yet)
		/// </summary>
		[JsonProperty("current_inning")]
		public int currentInning;
	}
}
