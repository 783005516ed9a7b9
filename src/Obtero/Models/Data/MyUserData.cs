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
		/// 所持アイテム
		/// </summary>
		public List<UserItemLargeData> userItems = new List<UserItemLargeData>();

		/// <summary>
		/// The user's item with that id, or null when none is held.
		/// </summary>
		public UserItemLargeData GetUserItemByItemId(int itemId)
		{
			return userItems.Find(userItem => userItem.itemId == itemId);
		}
	}
}
