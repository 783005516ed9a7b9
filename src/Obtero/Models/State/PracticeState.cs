using System;
using System.Collections.Generic;

namespace Obtero.Models.State
{
	/// <summary>
	/// 練習中の状態
	/// </summary>
	[Serializable]
	public class PracticeState : MiniGameState
	{
		/// <summary>
		/// 練習中に手に入れたコレクションアイテムのID (one entry a piece)
		/// </summary>
		public List<int> collectionItemIds = new List<int>();

		/// <summary>
		/// 練習レイド情報, 練習ダービー情報 (null outside those events)
		/// </summary>
		public Obtero.Models.Data.Response.PracticeRaidInfoResponse raidInfo;
		public Obtero.Models.Data.Response.PracticeDerbyInfoResponse derbyInfo;
	}
}
