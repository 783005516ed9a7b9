using System.Collections.Generic;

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
