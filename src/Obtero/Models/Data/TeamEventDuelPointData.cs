using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Team duel points: the team's batting and pitching totals for game gameNumber of the match day.
	/// </summary>
	[Serializable]
	public class TeamEventDuelPointData : AbstractEntity
	{
		[JsonProperty("game_number")]
		public int gameNumber;

		[JsonProperty("batting_point")]
		public long battingPoint;

		[JsonProperty("pitching_point")]
		public long pitchingPoint;
	}
}
