using System;
using System.Collections.Generic;
using Obtero.Const;
using Obtero.Models.Data;

namespace Obtero.Models.State
{
	/// <summary>
	/// First tutorial state: what the user chose, what the tutorial data gave for later steps, and
	/// the check points passed.
	/// </summary>
	[Serializable]
	public class FirstTutorialState
	{
		public AvatarData avatar;

		public FieldingPositionType positionType;

		public string userName;

		public string playerName;

		public TutorialPracticeInfoData practiceInfo;

		public List<StoryData> storyInfo;

		public CollectionData collection;

		public CollectionItemData collectionItem;

		public CollectionTaskData collectionTask;

		public CollectionTaskIncentiveData collectionTaskIncentive;

		public int gachaGameItemId;

		public int gachaSkillId;

		/// <summary>
		/// 練習後の選手
		/// </summary>
		public PlayerLargeData afterPlayer;

		/// <summary>
		/// チェックポイントに使うチャレンジ (null: 未取得)
		/// </summary>
		public string challenge;

		public int challengeFailureCount;

		public List<int> passedCheckPoints = new List<int>();
	}
}
