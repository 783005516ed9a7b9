using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Obtero.Models.Data;
using Obtero.Models.Data.Response;

namespace Obtero.Common
{
	/// <summary>
	/// マスタデータ: read from the master data JSON that the app ships, then from the server's
	/// client data and start-up data, which use the same keys.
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
		/// メンテナンス期間 (null when none is announced)
		/// </summary>
		public static MaintenanceData maintenanceData;

		/// <summary>
		/// 機能ごとの有効(1)・無効
		/// </summary>
		public static Dictionary<string, int> featureSwitches;

		/// <summary>
		/// 通信のタイムアウト秒 (0 keeps Config's)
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
	}
}
