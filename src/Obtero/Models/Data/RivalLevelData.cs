/*
 * Each row is keyed by event, rival and level. RivalLevelIncentiveData carries the same three
 * keys, so a level's reward is found by matching all three.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ライバルのレベルごとの体力と撃破ボーナス
	/// </summary>
	[Serializable]
	public class RivalLevelData : AbstractEntity
	{
		[JsonProperty("event_id")]
		public int eventId;

		[JsonProperty("rival_id")]
		public int rivalId;

		[JsonProperty("level")]
		public int level;

		[JsonProperty("life")]
		public int life;

		[JsonProperty("destroy_bonus_point")]
		public int destroyBonusPoint;
	}
}
