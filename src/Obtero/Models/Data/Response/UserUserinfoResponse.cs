/*
 * User info reply bundling the user, their players, items and game items, team, league and
 * tutorial phase, all read from JSON. The list fields have no initializers, so each stays null
 * when its key is absent.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// ユーザー情報
	/// </summary>
	[Serializable]
	public class UserUserinfoResponse : AbstractEntity
	{
		[JsonProperty("user")]
		public UserLargeData user;

		[JsonProperty("players")]
		public List<PlayerLargeData> players;

		[JsonProperty("user_items")]
		public List<UserItemLargeData> userItems;

		[JsonProperty("user_game_items")]
		public List<UserGameItemLargeData> userGameItems;

		[JsonProperty("team")]
		public TeamLargeData team;

		[JsonProperty("league")]
		public LeagueLargeData league;

		[JsonProperty("user_tutorial_phase")]
		public UserTutorialPhaseLargeData userTutorialPhase;
	}
}
