/*
 * Pairs a team with its players. players has no initializer, so it stays null when the JSON omits
 * it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 試合に出るチームとその選手
	/// </summary>
	[Serializable]
	public class GameTeamData : AbstractEntity
	{
		[JsonProperty("team")]
		public TeamLargeData team;

		[JsonProperty("players")]
		public List<PlayerLargeData> players;
	}
}
