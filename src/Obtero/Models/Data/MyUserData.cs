using System.Collections.Generic;
using Obtero.Models.Data.Response;

namespace Obtero.Models.Data
{
	/// <summary>
	/// ログイン中のユーザの情報
	/// </summary>
	public class MyUserData
	{
		private static MyUserData _instance;

		public static MyUserData Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new MyUserData();
				}
				return _instance;
			}
		}

		/// <summary>
		/// ユーザID
		/// </summary>
		public long id;

		/// <summary>
		/// ログインで得たセッション
		/// </summary>
		public string session;

		/// <summary>
		/// 操作中の選手のID
		/// </summary>
		public long playerId;

		public List<PlayerLargeData> players = new List<PlayerLargeData>();

		public int gold;

		public int coin;

		/// <summary>
		/// 所持アイテム
		/// </summary>
		public List<UserItemLargeData> userItems = new List<UserItemLargeData>();

		/// <summary>
		/// 所持ゲームアイテム
		/// </summary>
		public List<UserGameItemLargeData> userGameItems = new List<UserGameItemLargeData>();

		/// <summary>
		/// The user's team (null until the user joins one)
		/// </summary>
		public TeamLargeData team;

		public UserTutorialPhaseLargeData userTutorialPhase;

		/// <summary>
		/// ゲームアイテムの装備セット
		/// </summary>
		public List<UserGameItemEquipmentSetData> gameItemEquipmentSets = new List<UserGameItemEquipmentSetData>();

		/// <summary>
		/// フッターに出す情報
		/// </summary>
		public FooterInfoResponse footerInfo;

		/// <summary>
		/// チームのリーグ
		/// </summary>
		public LeagueLargeData league;

		/// <summary>
		/// 端末に保存した、見た試合
		/// </summary>
		public GameReadData gameReadData = new GameReadData();

		/// <summary>
		/// Seconds between footer info polls (0 before any footer info)
		/// </summary>
		public float pollingTimeInterval
		{
			get { return footerInfo == null ? 0f : footerInfo.pollingTimeInterval; }
		}

		/// <summary>
		/// The team's id (0: none)
		/// </summary>
		public int teamId
		{
			get { return team == null ? 0 : (int)team.id; }
		}

		/// <summary>
		/// Whether the current tutorial phase is of that class (false with no phase)
		/// </summary>
		public bool IsInTutorialPhase(TutorialPhaseLargeData.PhaseClass phaseClass)
		{
			if (userTutorialPhase == null)
			{
				return false;
			}
			TutorialPhaseLargeData phase = Obtero.Common.MasterDataManager.tutorialPhases.Find(p => p.id == userTutorialPhase.tutorialPhaseId);
			return phase != null && phase.phaseClass == phaseClass;
		}

		/// <summary>
		/// 最初のチュートリアル中
		/// </summary>
		public bool IsInFirstTutorial()
		{
			return IsInTutorialPhase(TutorialPhaseLargeData.PhaseClass.FirstTutorial);
		}

		/// <summary>
		/// The game items held become these.
		/// </summary>
		public void UpdateUserGameItemData(List<UserGameItemLargeData> items)
		{
			userGameItems = items;
		}

		/// <summary>
		/// The equipment sets become these.
		/// </summary>
		public void UpdateGameItemEquipmentSetList(List<UserGameItemEquipmentSetData> sets)
		{
			gameItemEquipmentSets = sets;
		}

		/// <summary>
		/// The player with playerId, or null.
		/// </summary>
		public PlayerLargeData mainPlayer
		{
			get { return players.Find(player => player.id == playerId); }
		}

		/// <summary>
		/// The user's item with that id, or null when none is held.
		/// </summary>
		public UserItemLargeData GetUserItemByItemId(int itemId)
		{
			return userItems.Find(userItem => userItem.itemId == itemId);
		}
	}
}
