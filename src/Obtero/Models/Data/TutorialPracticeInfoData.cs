using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data
{
	/// <summary>
	/// For the first tutorial: the practice, its squares and the dice in the order they come up.
	/// </summary>
	[Serializable]
	public class TutorialPracticeInfoData : AbstractEntity
	{
		[JsonProperty("practice")]
		public PracticeLargeData practice;

		[JsonProperty("squares")]
		public List<SquareData> squares;

		/// <summary>
		/// 出る目
		/// </summary>
		[JsonProperty("dices")]
		public List<int> dices;
	}
}
