/*
 * Cure item master record, of which only the name is read from JSON.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 回復アイテムのマスタ
	/// </summary>
	[Serializable]
	public class CutieCureItemData : AbstractEntity
	{
		[JsonProperty("name")]
		public string name;
	}
}
