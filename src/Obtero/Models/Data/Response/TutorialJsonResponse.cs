/*
 * Tutorial data read from JSON: the player before and after practice, a gacha item id and skill
 * id, an equipment set name, practice and story info, and one collection with its item, task and
 * task incentive.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
	/// <summary>
	/// 最初のチュートリアルのデータ
	/// </summary>
	[Serializable]
	public class TutorialJsonResponse : AbstractEntity
	{
		[JsonProperty("player")]
		public PlayerLargeData player;

		/// <summary>
		/// Same type as player, so the two snapshots can be compared field by field to show what
		/// practice changed.
		/// </summary>
		[JsonProperty("player_after_practice")]
		public PlayerLargeData playerAfterPractice;

		[JsonProperty("gacha_game_item_id")]
		public int gachaGameItemId;

		[JsonProperty("gacha_skill_id")]
		public int gachaSkillId;

		[JsonProperty("game_item_equipment_set_name")]
		public string gameItemEquipmentSetName;

		[JsonProperty("practice_info")]
		public TutorialPracticeInfoData practiceInfo;

		[JsonProperty("story_info")]
		public List<StoryData> storyInfo;

		[JsonProperty("collection")]
		public CollectionData collection;

		[JsonProperty("collection_item")]
		public CollectionItemData collectionItem;

		[JsonProperty("collection_task")]
		public CollectionTaskData collectionTask;

		[JsonProperty("collection_task_incentive")]
		public CollectionTaskIncentiveData collectionTaskIncentive;
	}
}
