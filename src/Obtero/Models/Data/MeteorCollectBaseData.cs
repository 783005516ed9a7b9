/*
 * The common part of a meteor collection result as read from JSON: the user's rewards, event
 * points, rankings and fever state. Three members are properties and the rest are plain fields,
 * and none of the lists has an initializer.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 流星群の回収結果に共通する情報
	/// </summary>
	[Serializable]
	public class MeteorCollectBaseData : AbstractEntity, MeteorUpdateInfoDataEntity
	{
		[JsonProperty("friend_num")]
		public int friendNum { get; set; }

		/// <summary>
		/// This list stays null when the JSON omits it, so check for null before iterating.
		/// </summary>
		[JsonProperty("team_event_cheers")]
		public List<TeamEventCheerDetailData> teamEventCheers { get; set; }

		[JsonProperty("team_event_fever_point")]
		public TeamEventFeverPointDetailData teamEventFeverPoint { get; set; }

		[JsonProperty("user_event_fever_point")]
		public UserEventFeverPointDetailData userEventFeverPoint;

		[JsonProperty("user_meteor_ball")]
		public UserMeteorBallLargeData userMeteorBall;

		[JsonProperty("coin")]
		public int coin;

		[JsonProperty("player")]
		public PlayerLargeData player;

		[JsonProperty("additional_ability_point")]
		public int additionalAbilityPoint;

		/// <summary>
		/// Like teamEventPoints below, this list is null when the key is absent, not empty.
		/// </summary>
		[JsonProperty("user_event_points")]
		public List<UserEventPointLargeData> userEventPoints;

		[JsonProperty("team_event_points")]
		public List<TeamEventPointLargeData> teamEventPoints;

		[JsonProperty("event_user_ranking")]
		public EventUserRankingLargeData eventUserRanking;

		[JsonProperty("event_team_ranking")]
		public EventTeamRankingLargeData eventTeamRanking;

		/// <summary>
		/// Read through BoolConverter, so 0/1, true/false and numeric text all work, and a null
		/// gives false.
		/// </summary>
		[JsonProperty("reinit_required"), JsonConverter(typeof(BoolConverter))]
		public bool reinitRequired;

		[JsonProperty("sleep_time")]
		public int sleepTime;
	}
}
