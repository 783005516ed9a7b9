/*
 * JSON reply listing a game's teams as GameTeamData entries.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	[Serializable]
	public class GameTeamsResponse : AbstractEntity
	{
		[JsonProperty("teams")]
		public List<GameTeamData> teams;
	}
}
