/*
 * Maps each of eight equipment slots to a nullable game item id. A slot the JSON omits or sets to
 * null stays null, meaning nothing is equipped there.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 部位ごとの装備中ゲームアイテムID (null: なし)
	/// </summary>
	[Serializable]
	public class EquippedUserGameItemData : AbstractEntity
	{
		[JsonProperty("bat")]
		public int? bat;

		[JsonProperty("cap")]
		public int? cap;

		[JsonProperty("glove")]
		public int? glove;

		[JsonProperty("face")]
		public int? face;

		[JsonProperty("uniform")]
		public int? uniform;

		[JsonProperty("spike")]
		public int? spike;

		[JsonProperty("emblem")]
		public int? emblem;

		[JsonProperty("belt")]
		public int? belt;
	}
}
