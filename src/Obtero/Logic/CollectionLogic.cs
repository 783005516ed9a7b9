/*
 * Works out how many times each collection could be completed from the items a user holds, and
 * which collection tasks that number satisfies. A collection's amount is the smallest held count
 * among its items, so one missing item makes it zero. Task checks compare a task's required amount
 * with that number. Every check goes through the virtual GetUserItemHavingAmount, which
 * PracticeCollectionLogic overrides to also count items in the practice state.
 */
using System.Collections.Generic;
using Obtero.Models.Data;
using Obtero.Common;

namespace Obtero.Logic
{
	/// <summary>
	/// Instance always yields a base CollectionLogic; PracticeCollectionLogic is created through
	/// its own public constructor.
	/// </summary>
	public class CollectionLogic
	{
		/// <summary>
		/// シングルトンのためのプロパティ
		/// </summary>
		private static CollectionLogic _instance;

		protected CollectionLogic ()
		{
		}

		/// <summary>
		/// インスタンスを取得する（なければ生成する）
		/// </summary>
		public static CollectionLogic Instance {
			get {
				if (null == _instance) {
					_instance = new CollectionLogic ();
				}
				return _instance;
			}
		}

		/// <summary>
		/// コレクションタスクの達成状況を取得する
		/// </summary>
		/// <param name="collectionId">コレクションID</param>
		/// <returns>達成数</returns>
		public int GetCollectionTaskAmount (int collectionId)
		{
			// Passes the master lookup to the CollectionData overload, which returns 0 for null.
			CollectionData masterData = MasterDataManager.GetCollection (collectionId);
			return GetCollectionTaskAmount (masterData);
		}

		/// <summary>
		/// コレクションタスクの達成状況を取得する
		/// </summary>
		/// <param name="collection">Collection.</param>
		/// <returns>達成数</returns>
		public int GetCollectionTaskAmount (CollectionData collection)
		{
			if (collection == null) {
				return 0;
			}

			// Starts at int.MaxValue and keeps the minimum: held counts 3, 1 and 4 give 1, and any
			// count of 0 returns 0 at once. A collection with no items returns int.MaxValue.
			int count = int.MaxValue;
			foreach (CollectionItemData collectionItem in collection.GetCollectionItemList()) {

				// 必要なアイテムを所持数を取得
				int havingAmount = this.GetUserItemHavingAmount (collectionItem.itemId);

				// 持ってない物があったら 0を返す
				if (havingAmount <= 0) {
					return 0;
				}
				
				// 一番所持数が少ないものを選択する
				if (count > havingAmount) {
					count = havingAmount;
				}
			}

			return count;
		}

		/// <summary>
		/// Overridden by PracticeCollectionLogic; an item the user does not hold counts as 0.
		/// </summary>
		public virtual int GetUserItemHavingAmount (int itemId)
		{
			// 自分のアイテムだけ
			UserItemLargeData userItem = MyUserData.Instance.GetUserItemByItemId (itemId);
			if (userItem == null) {
				return 0;
			} else {
				return userItem.havingAmount;
			}
		}

		/// <summary>
		/// コレクションタスクが達成しているかどうかを判定する
		/// </summary>
		/// <returns><c>true</c>タスク達成 <c>false</c>タスク未達成</returns>
		/// <param name="taskId">Task identifier.</param>
		public bool IsCompleteCollectionTask (int taskId)
		{
			CollectionTaskData master = MasterDataManager.GetCollectionTask (taskId);
			if (master == null) {
				return false;
			}

			int havingAmount = this.GetCollectionTaskAmount (master.collectionId);
			// Complete when the collection could be made at least master.amount times; amount 2
			// with 3 possible completions gives true.
			return master.amount <= havingAmount;
		}

		/// <summary>
		/// コレクションタスクが達成しているかどうかを判定する
		/// </summary>
		/// <returns><c>true</c>タスク達成 <c>false</c>タスク未達成</returns>
		/// <param name="task">Task.</param>
		public bool IsCompleteCollectionTask (CollectionTaskData task)
		{
			// Takes the task directly, so there is no master lookup; the task must not be null.
			int havingAmount = this.GetCollectionTaskAmount (task.collectionId);
			return task.amount <= havingAmount;
		}

		/// <summary>
		/// いずれかのコレクションが達成しているかどうかを判定する
		/// </summary>
		/// <returns><c>true</c>いずれかのコレクションが達成 <c>false</c>どのコレクションも達成していない</returns>
		public bool IsCompleteAnyCollectionTask ()
		{
			// Stops at the first collection that has any satisfied task.
			List<CollectionData> collections = MasterDataManager.collections;

			foreach (CollectionData collection in collections) {
				// 達成しているコレクションが見つかれば抜ける
				if (this.IsCompleteAnyCollectionTask (collection)) {
					return true;
				}
			}

			// 達成しているコレクションがなかった
			return false;
		}

		/// <summary>
		/// いずれかのタスクが達成されているかどうかを判定する
		/// </summary>
		/// <returns><c>true</c>タスク達成 <c>false</c>タスク未達成</returns>
		/// <param name="collection">Collection.</param>
		public bool IsCompleteAnyCollectionTask (CollectionData collection)
		{
			List<CollectionTaskData> tasks = collection.GetCollectionTaskList();

			foreach (CollectionTaskData task in tasks) {
				// Null entries in the task list are skipped.
				if (task == null) {
					continue;
				}

				int havingAmount = this.GetCollectionTaskAmount (task.collectionId);
				if (task.amount <= havingAmount) {
					// タスク達成している
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// 達成条件を満たしているタスクのIDを返す
		/// </summary>
		/// <returns>ID一覧</returns>
		public List<int> GetAllCompleteTasks ()
		{
			// Each collection's amount is computed once and all of its tasks are tested against
			// it; collections with amount 0 are skipped.
			List<int> ids = new List<int> ();
			foreach (CollectionData collectionData in MasterDataManager.collections) {
				int amount = GetCollectionTaskAmount (collectionData);
				if (amount <= 0) {
					continue;
				}
				foreach (CollectionTaskData collectionTaskData in collectionData.GetCollectionTaskList()) {
					if (collectionTaskData.amount <= amount) {
						ids.Add (collectionTaskData.id);
					}
				}
			}
			return ids;
		}
	}




	public class PracticeCollectionLogic : CollectionLogic
	{
		public PracticeCollectionLogic ()
		{

		}
		
		/// <summary>
		/// Adds one for each time itemId appears in the practice state's collectionItemIds; 2 held
		/// with the id listed twice gives 4.
		/// </summary>
		public override int GetUserItemHavingAmount (int itemId)
		{
			// 自分のアイテムの個数
			int havingAmount = base.GetUserItemHavingAmount (itemId); 
			
			// 練習状態にあるコレクションアイテムの個数
			int practiceItemCount = 0;	
			// A new service object is created and the practice state read again on every call.
			Obtero.Models.State.PracticeState state = Obtero.Service.PracticeServiceGenerated.New ().GetState ();
			foreach (int collectionItemId in state.collectionItemIds) {
				if (collectionItemId == itemId) {
					practiceItemCount++;
				}
			}
			
			return havingAmount + practiceItemCount;
		}
		
	}
}
