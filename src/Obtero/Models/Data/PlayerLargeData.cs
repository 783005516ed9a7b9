/*
 * Player record read from JSON: identity, stamina, name, avatar, fielding position, rank, equipped
 * item and three per-ability maps. The three getters read those maps and return 0 for any ability
 * the server left out, so callers never get a missing-key exception.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Const;

namespace Obtero.Models.Data
{
	[Serializable]
	public class PlayerLargeData : AbstractEntity
	{
		[JsonProperty("id")]
		public long id;

		[JsonProperty("user_id")]
		public long userId;

		[JsonProperty("stamina")]
		public int stamina;

		[JsonProperty("name")]
		public string name;

		[JsonProperty("avatar_id")]
		public int avatarId;

		/// <summary>
		/// 守備位置 (FieldingPositionType)
		/// </summary>
		[JsonProperty("position_type")]
		public int positionType;

		[JsonProperty("rank")]
		public int rank;

		/// <summary>
		/// Starts as an empty instance, so it stays non-null when the JSON omits equipped_item.
		/// </summary>
		[JsonProperty("equipped_item")]
		public EquippedUserGameItemData equippedItem = new EquippedUserGameItemData();

		/// <summary>
		/// 能力ごとの値, 次の値までの進み (0〜1) と上限
		/// </summary>
		[JsonProperty("abilities")]
		public Dictionary<AbilityType, int> abilities = new Dictionary<AbilityType, int>();

		[JsonProperty("ability_gauge_percents")]
		public Dictionary<AbilityType, float> abilityGaugePercents = new Dictionary<AbilityType, float>();

		[JsonProperty("upper_abilities")]
		public Dictionary<AbilityType, int> upperAbilities = new Dictionary<AbilityType, int>();

		public int GetAbilityValue(AbilityType abilityType)
		{
			int value;
			// A missing key and a stored 0 both give 0 here, so callers cannot tell the two apart.
			return abilities.TryGetValue(abilityType, out value) ? value : 0;
		}

		public float GetAbilityGaugePercent(AbilityType abilityType)
		{
			float percent;
			// Same pattern as GetAbilityValue, falling back to 0f for an absent ability.
			return abilityGaugePercents.TryGetValue(abilityType, out percent) ? percent : 0f;
		}

		public int GetUpperAbility(AbilityType abilityType)
		{
			int upper;
			// An ability with no cap in the map reads as an upper limit of 0.
			return upperAbilities.TryGetValue(abilityType, out upper) ? upper : 0;
		}
	}
}
