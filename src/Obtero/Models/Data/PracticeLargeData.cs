/*
 * Practice state read from JSON, whose one field is the dice count.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	[Serializable]
	public class PracticeLargeData : AbstractEntity
	{
		/// <summary>
		/// 振れるサイコロの数
		/// </summary>
		[JsonProperty("dice_count")]
		public int diceCount;
	}
}
