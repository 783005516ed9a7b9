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
		/// 練習中に手に入れたコレクションアイテムのID (one entry a piece)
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
		/// 練習レイド情報, 練習ダービー情報 (null outside those events)
		/// </summary>
		public Obtero.Models.Data.Response.PracticeRaidInfoResponse raidInfo;
		public Obtero.Models.Data.Response.PracticeDerbyInfoResponse derbyInfo;
	}
}
