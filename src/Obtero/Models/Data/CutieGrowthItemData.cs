/*
 * Growth item master record: a name, a wait in seconds, and a separate gain for each of four
 * abilities, which GetEffect picks by ability type.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 育成アイテムのマスタ
	/// </summary>
	[Serializable]
	public class CutieGrowthItemData : AbstractEntity
	{
		[JsonProperty("name")]
		public string name;

		[JsonProperty("wait_seconds")]
		public int waitSeconds;

		[JsonProperty("vitality")]
		public int vitality;

		[JsonProperty("intelligence")]
		public int intelligence;

		[JsonProperty("charm")]
		public int charm;

		[JsonProperty("love")]
		public int love;

		/// <summary>
		/// 能力への効果
		/// </summary>
		public int GetEffect(Obtero.Const.CutieAbilityType abilityType)
		{
			switch (abilityType)
			{
				case Obtero.Const.CutieAbilityType.Vitality: return vitality;
				case Obtero.Const.CutieAbilityType.Intelligence: return intelligence;
				case Obtero.Const.CutieAbilityType.Charm: return charm;
				case Obtero.Const.CutieAbilityType.Love: return love;
			}
			// An ability type that no case above matches returns 0 instead of throwing, so callers
			// read it as no effect.
			return 0;
		}
	}
}
