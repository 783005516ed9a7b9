using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Common;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserGameItemLargeData : AbstractEntity, SortItemDataEntity, SortPriorityEntity
	{
		[JsonProperty("id")]
		public long id;

		[JsonProperty("game_item_id")]
		public int gameItemId;

		/// <summary>
		/// メイン装備の優先度
		/// </summary>
		public const int mainEquipItemPriority = 1;

		[JsonProperty("experience_point")]
		public int experiencePoint;

		/// <summary>
		/// 使用済みの拡張スロット数
		/// </summary>
		[JsonProperty("extension")]
		public int extensionSlot;

		[JsonProperty("active_skill_id")]
		public int activeSkillId;

		[JsonProperty("normal_skill_id")]
		public int normalSkillId;

		[JsonProperty("is_equipped")]
		public bool isEquipped;

		/// <summary>
		/// 装備の優先度 (0: 装備セットに入っていない)
		/// </summary>
		[JsonProperty("priority")]
		public int priority;

		[JsonIgnore]
		public int? sortPriority
		{
			get { return priority; }
		}

		/// <summary>
		/// 能力名ごとの値
		/// </summary>
		[JsonProperty("abilities")]
		public Dictionary<string, int> abilities = new Dictionary<string, int>();

		/// <summary>
		/// Its master (null when master data lacks it)
		/// </summary>
		[JsonIgnore]
		public GameItemData gameItem
		{
			get { return MasterDataManager.GetGameItem(gameItemId); }
		}

		[JsonIgnore]
		public bool isMaxExperiencePoint
		{
			get { return experiencePoint >= gameItem.maxExperiencePoint; }
		}

		/// <summary>
		/// The master's abilities go into this item's, each replacing the value of the same name.
		/// </summary>
		public void MergeAbility(GameItemData master)
		{
			foreach (KeyValuePair<string, int> ability in master.abilities)
			{
				abilities[ability.Key] = ability.Value;
			}
		}

		/// <summary>
		/// The ability of that name: this item's own, else its master's, else 0.
		/// </summary>
		private int GetAbility(string name)
		{
			int value;
			if (!abilities.TryGetValue(name, out value) && gameItem != null)
			{
				gameItem.abilities.TryGetValue(name, out value);
			}
			return value;
		}

		public long GetSortUniqueId() { return id; }
		public int GetSortPower() { return GetAbility("power"); }
		public int GetSortMeet() { return GetAbility("meet"); }
		public int GetSortRun() { return GetAbility("speed"); }
		public int GetSortFielding() { return GetAbility("defense"); }
		public int GetSortExperiencePoint() { return experiencePoint; }
		public int GetSortSkillNormal() { return normalSkillId; }
		public int GetSortSkillActive() { return activeSkillId; }

		// Neither the reply nor the master data holds these for a game item, so every item ties on them.
		public int GetSortPrice() { return 0; }
		public string GetSortName() { return string.Empty; }
		public int GetSortVelocity() { return 0; }
		public int GetSortControl() { return 0; }
		public int GetSortBreakingBall() { return 0; }
		public int GetSortAmount() { return 0; }
		public int GetSortGrade() { return 0; }
		public DateTime GetSortDate() { return DateTime.MinValue; }
	}
}
