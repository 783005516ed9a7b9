using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Common;

namespace Obtero.Models.Data
{
	[Serializable]
	public class UserGameItemLargeData : AbstractEntity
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

		[JsonProperty("is_equipped")]
		public bool isEquipped;

		/// <summary>
		/// 装備の優先度 (0: 装備セットに入っていない)
		/// </summary>
		[JsonProperty("priority")]
		public int priority;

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
	}
}
