using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// Fixed values of the first game: the skill used and the opponent (each may be absent).
	/// </summary>
	[Serializable]
	public class TutorialFirstGameInfoData : AbstractEntity
	{
		[JsonProperty("skill_id")]
		public int skillId;

		[JsonProperty("vs_team_short_name")]
		public string vsTeamShortName;

		[JsonProperty("vs_team_name")]
		public string vsTeamName;

		[JsonProperty("vs_team_block_id")]
		public int? vsTeamBlockId;

		[JsonProperty("vs_team_prefecture")]
		public int? vsTeamPrefecture;
	}
}
