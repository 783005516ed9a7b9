using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Common
{
	/// <summary>
	/// Read from the master data JSON the app ships, then from the server's client data and
	/// start-up data, which use the same keys.
	/// </summary>
	public static class MasterDataManager
	{
		/// <summary>
		/// コレクション
		/// </summary>
		public static List<CollectionData> collections = new List<CollectionData>();

		/// <summary>
		/// 読み込んでいるクライアントデータのバージョン
		/// </summary>
		public static int clientDataVersion;

		/// <summary>
		/// Maintenance term (null when none is announced)
		/// </summary>
		public static MaintenanceData maintenanceData;

		/// <summary>
		/// 機能ごとの有効(1)・無効
		/// </summary>
		public static Dictionary<string, int> featureSwitches;

		/// <summary>
		/// Request timeout in seconds (0 keeps Config's)
		/// </summary>
		public static float httpTimeoutSecs;

		/// <summary>
		/// 起動できない時の移動先
		/// </summary>
		public static string redirectUrl;

		/// <summary>
		/// 今のシーズン
		/// </summary>
		public static SeasonLargeData currentSeason;

		/// <summary>
		/// チュートリアルフェーズ
		/// </summary>
		public static List<TutorialPhaseLargeData> tutorialPhases = new List<TutorialPhaseLargeData>();

		/// <summary>
		/// ストアで売る商品
		/// </summary>
		public static List<MarketItemLargeData> marketItems = new List<MarketItemLargeData>();

		/// <summary>
		/// 最初に選べるアバターのID
		/// </summary>
		public static List<int> firstAvatarIds = new List<int>();

		public static List<AvatarData> avatars = new List<AvatarData>();

		public static List<GameItemData> gameItems = new List<GameItemData>();

		public static List<SkillData> skills = new List<SkillData>();

		/// <summary>
		/// Event mini-games: raid bosses, team multi-raid bosses, rival levels, rival level rewards,
		/// event point rewards and event terms
		/// </summary>
		public static List<RaidData> raids = new List<RaidData>();
		public static List<RaidData> multiRaids = new List<RaidData>();
		public static List<RivalLevelData> rivalLevels = new List<RivalLevelData>();
		public static List<RivalLevelIncentiveData> rivalLevelIncentives = new List<RivalLevelIncentiveData>();
		public static List<EventPointIncentiveSectionData> eventPointIncentiveSections = new List<EventPointIncentiveSectionData>();
		public static List<EventTermLargeData> eventTerms = new List<EventTermLargeData>();

		/// <summary>
		/// Starts afresh from the shipped master data.
		/// </summary>
		public static void LoadResources(string json)
		{
			collections = new List<CollectionData>();
			clientDataVersion = 0;
			maintenanceData = null;
			featureSwitches = null;
			httpTimeoutSecs = 0f;
			redirectUrl = null;
			currentSeason = null;
			tutorialPhases = new List<TutorialPhaseLargeData>();
			marketItems = new List<MarketItemLargeData>();
			firstAvatarIds = new List<int>();
			avatars = new List<AvatarData>();
			gameItems = new List<GameItemData>();
			skills = new List<SkillData>();
			raids = new List<RaidData>();
			multiRaids = new List<RaidData>();
			rivalLevels = new List<RivalLevelData>();
			rivalLevelIncentives = new List<RivalLevelIncentiveData>();
			eventPointIncentiveSections = new List<EventPointIncentiveSectionData>();
			eventTerms = new List<EventTermLargeData>();
			LoadTables(JObject.Parse(json));
		}

		/// <summary>
		/// Replaces the tables that the server's client data holds.
		/// </summary>
		public static void LoadClientData(ClientDataJsonResponse clientData)
		{
			LoadTables(JObject.FromObject(clientData.tables));
			clientDataVersion = clientData.clientDataVersion;
		}

		/// <summary>
		/// Replaces each table that the JSON holds; the others stay as they are.
		/// </summary>
		public static void LoadTables(JObject root)
		{
			Read(root, "collections", ref collections);
			Read(root, "maintenance", ref maintenanceData);
			Read(root, "feature_switches", ref featureSwitches);
			Read(root, "http_timeout_secs", ref httpTimeoutSecs);
			Read(root, "current_season", ref currentSeason);
			Read(root, "tutorial_phases", ref tutorialPhases);
			Read(root, "market_items", ref marketItems);
			Read(root, "first_avatar_ids", ref firstAvatarIds);
			Read(root, "avatars", ref avatars);
			Read(root, "game_items", ref gameItems);
			Read(root, "skills", ref skills);
			Read(root, "raids", ref raids);
			Read(root, "multi_raids", ref multiRaids);
			Read(root, "rival_levels", ref rivalLevels);
			Read(root, "rival_level_incentives", ref rivalLevelIncentives);
			Read(root, "event_point_incentive_sections", ref eventPointIncentiveSections);
			Read(root, "event_terms", ref eventTerms);
		}

		private static void Read<T>(JObject root, string key, ref T table)
		{
			JToken token = root[key];
			if (token != null)
			{
				table = token.ToObject<T>();
			}
		}

		public static CollectionData GetCollection(int collectionId)
		{
			return collections.Find(collection => collection.id == collectionId);
		}

		public static CollectionTaskData GetCollectionTask(int taskId)
		{
			foreach (CollectionData collection in collections)
			{
				CollectionTaskData task = collection.GetCollectionTaskList().Find(t => t != null && t.id == taskId);
				if (task != null)
				{
					return task;
				}
			}
			return null;
		}

		/// <summary>
		/// The market item sold as that store product, or null.
		/// </summary>
		public static MarketItemLargeData GetMarketItemFromProduct(string productId)
		{
			return marketItems.Find(item => item.productIdentifier == productId);
		}

		public static AvatarData GetAvatar(int avatarId)
		{
			return avatars.Find(avatar => avatar.id == avatarId);
		}

		public static GameItemData GetGameItem(int gameItemId)
		{
			return gameItems.Find(gameItem => gameItem.id == gameItemId);
		}

		/// <summary>
		/// Null when master data has no such skill.
		/// </summary>
		public static SkillData GetSkillData(int skillId)
		{
			return skills.Find(skill => skill.id == skillId);
		}

		/// <summary>
		/// The event's raid boss with the most life (null when it has none); the same for team
		/// multi-raid bosses and rival levels.
		/// </summary>
		public static RaidData GetStrongestRaid(int eventId)
		{
			return Strongest(raids.FindAll(raid => raid.eventId == eventId), raid => raid.life);
		}

		public static RaidData GetStrongestMultiRaid(int eventId)
		{
			return Strongest(multiRaids.FindAll(raid => raid.eventId == eventId), raid => raid.life);
		}

		public static RivalLevelData GetStrongestRival(int eventId)
		{
			return Strongest(rivalLevels.FindAll(rival => rival.eventId == eventId), rival => rival.life);
		}

		private static T Strongest<T>(List<T> list, System.Func<T, int> life) where T : class
		{
			T strongest = null;
			foreach (T item in list)
			{
				if (strongest == null || life(item) > life(strongest))
				{
					strongest = item;
				}
			}
			return strongest;
		}

		/// <summary>
		/// The rival's reward for the lowest level above level, and for the highest level up to
		/// level (null when none).
		/// </summary>
		public static RivalLevelIncentiveData GetNextRivalLevelIncentiveProducts(int eventId, int rivalId, int level)
		{
			return GetRivalLevelIncentives(eventId, rivalId).Find(incentive => incentive.level > level);
		}

		public static RivalLevelIncentiveData GetBeforeRivalLevelIncentiveProducts(int eventId, int rivalId, int level)
		{
			return GetRivalLevelIncentives(eventId, rivalId).FindLast(incentive => incentive.level <= level);
		}

		private static List<RivalLevelIncentiveData> GetRivalLevelIncentives(int eventId, int rivalId)
		{
			List<RivalLevelIncentiveData> incentives = rivalLevelIncentives.FindAll(incentive => incentive.eventId == eventId && incentive.rivalId == rivalId);
			incentives.Sort((a, b) => a.level.CompareTo(b.level));
			return incentives;
		}

		/// <summary>
		/// The event's rewards for points of that type, by point.
		/// </summary>
		public static List<EventPointIncentiveSectionData> GetEventPointIncentiveSections(int eventId, Obtero.Const.EventPointType pointType)
		{
			List<EventPointIncentiveSectionData> sections = eventPointIncentiveSections.FindAll(section => section.eventId == eventId && section.eventPointType == pointType);
			sections.Sort((a, b) => a.point.CompareTo(b.point));
			return sections;
		}

		/// <summary>
		/// The event's term that started last by now (null when none has started).
		/// </summary>
		public static EventTermLargeData GetLastOpenEventTerm(int eventId)
		{
			List<EventTermLargeData> terms = eventTerms.FindAll(term => term.eventId == eventId && term.startedAt <= Beltelio.Util.DateTimeUtil.Now);
			terms.Sort((a, b) => a.startedAt.CompareTo(b.startedAt));
			return terms.Count > 0 ? terms[terms.Count - 1] : null;
		}
	}
}
