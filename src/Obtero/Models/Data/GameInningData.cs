/*
 * The runs of one inning: its number, plus the scores of its top half and its bottom half.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// 一イニングの得点
	/// </summary>
	[Serializable]
	public class GameInningData : AbstractEntity
	{
		[JsonProperty("inning")]
		public int inning;

		[JsonProperty("top_score")]
		public int topScore;

		[JsonProperty("bottom_score")]
		public int bottomScore;
	}
}
