using System;
using System.Collections.Generic;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// 練習中の状態
	/// </summary>
	[Serializable]
	public class PracticeState : MiniGameState
	{
		/// <summary>
		/// Ids of the collection items got in the practice (one entry a piece)
		/// </summary>
		public List<int> collectionItemIds = new List<int>();

		public PlayerLargeData player;

		public PracticeLargeData practice;

		/// <summary>
		/// 盤面のマス
		/// </summary>
		public List<SquareData> squareDataList;

		/// <summary>
		/// 次に出る目
		/// </summary>
		public List<int> nextDotsList;

		public int remainDiceCount;

		public int lastStoppedSquareIndex;

		/// <summary>
		/// 練習後の選手
		/// </summary>
		public PlayerLargeData afterPlayer;

		public List<PairTrainingPlayerData> pairTrainingPlayers;

		/// <summary>
		/// Practice raid and derby info (null outside those events)
		/// </summary>
		public Obtero.Models.Data.Response.PracticeRaidInfoResponse raidInfo;
		public Obtero.Models.Data.Response.PracticeDerbyInfoResponse derbyInfo;
	}
}
