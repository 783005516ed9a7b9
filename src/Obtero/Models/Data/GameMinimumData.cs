using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class GameMinimumData : AbstractEntity
	{
		/// <summary>
		/// 試合の進み具合, in the order a game goes through (compared by order): the awards are
		/// given once the last inning is played, and then the game ends.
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
		/// 終わったイニング (0: none yet)
		/// </summary>
		[JsonProperty("current_inning")]
		public int currentInning;
	}
}
