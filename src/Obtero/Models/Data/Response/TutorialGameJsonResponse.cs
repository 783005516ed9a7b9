/*
 * Each field reuses the response class of the matching regular game reply, so a single parse
 * yields every reply the first game needs. gameDtYell and gameSetSkill subclass
 * GameDtUpdateResponse, so they carry timeline entries as well. storyInfo has its own
 * tutorial-specific type.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// The first game: the replies of each game API for it, in one.
	/// </summary>
	[Serializable]
	public class TutorialGameJsonResponse : AbstractEntity
	{
		[JsonProperty("game_playing_info")]
		public GamePlayingInfoResponse gamePlayingInfo;

		[JsonProperty("game_list")]
		public GameListResponse gameList;

		[JsonProperty("game_teams")]
		public GameTeamsResponse gameTeams;

		[JsonProperty("game_innings")]
		public GameInningsResponse gameInnings;

		[JsonProperty("game_dt_yell")]
		public GameYellResponse gameDtYell;

		[JsonProperty("game_set_skill")]
		public GameSetSkillResponse gameSetSkill;

		[JsonProperty("game_dt_update")]
		public GameDtUpdateResponse gameDtUpdate;

		[JsonProperty("game_footer_info")]
		public FooterInfoResponse gameFooterInfo;

		[JsonProperty("story_info")]
		public TutorialFirstGameStoryInfoData storyInfo;
	}
}
