/*
 * Game item master record: an id, a slot type, per-ability values keyed by ability name, and caps
 * on experience points and extension slots.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ゲームアイテムのマスタ
	/// </summary>
	[Serializable]
	public class GameItemData : ItemBase
	{
		[JsonProperty("id")]
		public int id;

		[JsonProperty("type")]
		public ItemType type;

		/// <summary>
		/// 能力名ごとの値
		/// </summary>
		[JsonProperty("abilities")]
		public Dictionary<string, int> abilities = new Dictionary<string, int>();

		[JsonProperty("max_experience_point")]
		public int maxExperiencePoint;

		[JsonProperty("max_extension_slot")]
		public int maxExtensionSlot;
	}
}
