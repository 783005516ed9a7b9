using System;
using System.Collections.Generic;

namespace Obtero.Models.State
{
	/// <summary>
	/// 練習中の状態
	/// </summary>
	[Serializable]
	public class PracticeState
	{
		/// <summary>
		/// 練習中に手に入れたコレクションアイテムのID (one entry a piece)
		/// </summary>
		public List<int> collectionItemIds = new List<int>();
	}
}
