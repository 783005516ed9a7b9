// Game server stand-in: users kept in memory, login by device UUID (a new UUID makes a new user), user info.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Player
    {
        public long id;
        public long userId;
        public int stamina = 100;
    }

    public class GameItem
    {
        public long id;
        public int gameItemId;
        public int experiencePoint;
        public int extension;
        public int activeSkillId;
        public int normalSkillId;
    }

    public class LoginBonus
    {
        public int loginDaysCount;
        public string lastLoginAt;
    }

    public class User
    {
        public long id;
        public string uuid;
        public int gold = 100;
        public int coin = 1000;
        public int gachaPoint;
        public int tutorialPhaseId;
        public long teamId = 1;
        public long leagueId = 1;
        /// <summary>Item id to the amount held.</summary>
        public readonly SortedDictionary<int, int> items = new SortedDictionary<int, int>();
        public readonly List<GameItem> gameItems = new List<GameItem>();
        public readonly List<Player> players = new List<Player>();
        /// <summary>By login campaign id.</summary>
        public readonly Dictionary<int, LoginBonus> loginBonuses = new Dictionary<int, LoginBonus>();
        public readonly List<JObject> gifts = new List<JObject>();
    }

    public partial class Server
    {
        public readonly List<User> users = new List<User>();
        private readonly Dictionary<string, User> _sessions = new Dictionary<string, User>();
        private long _nextGameItemId;

        private void ResetUsers()
        {
            users.Clear();
            _sessions.Clear();
            _nextGameItemId = 1;
        }

        /// <summary>Every session stops being valid, as when they expire.</summary>
        public void ExpireSessions()
        {
            lock (sync)
            {
                _sessions.Clear();
            }
        }

        public User FindUser(long userId)
        {
            User user = users.FirstOrDefault(u => u.id == userId);
            if (user == null)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "no user " + userId);
            }
            return user;
        }

        private Player FindPlayer(long playerId)
        {
            Player player = users.SelectMany(u => u.players).FirstOrDefault(p => p.id == playerId);
            if (player == null)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "no player " + playerId);
            }
            return player;
        }

        private GameItem AddGameItem(User user, int gameItemId)
        {
            GameItem item = new GameItem { id = _nextGameItemId++, gameItemId = gameItemId };
            user.gameItems.Add(item);
            return item;
        }

        [Endpoint("user/login", Needs.Signature)]
        private object Login(Call call)
        {
            string uuid = call.Text("uuid");
            User user = users.FirstOrDefault(u => u.uuid == uuid);
            if (user == null)
            {
                user = new User { id = 1001 + users.Count, uuid = uuid };
                user.players.Add(new Player { id = user.id * 100 + 1, userId = user.id });
                users.Add(user);
            }
            string session = Guid.NewGuid().ToString("N");
            _sessions[session] = user;
            return new JObject { ["session"] = session };
        }

        [Endpoint("user/userinfo", Needs.Session)]
        private object Userinfo(Call call)
        {
            return UserInfo(call.user);
        }

        public static JObject UserInfo(User user)
        {
            return new JObject
            {
                ["user"] = new JObject { ["id"] = user.id, ["gold"] = user.gold, ["coin"] = user.coin, ["gacha_point"] = user.gachaPoint },
                ["user_tutorial_phase"] = TutorialPhaseJson(user),
                ["players"] = JArray.FromObject(user.players.Select(p => new JObject { ["id"] = p.id, ["user_id"] = p.userId, ["stamina"] = p.stamina })),
                ["user_items"] = JArray.FromObject(user.items.Select(i => new JObject { ["item_id"] = i.Key, ["having_amount"] = i.Value })),
                ["user_game_items"] = JArray.FromObject(user.gameItems.Select(GameItemJson)),
                ["team"] = new JObject { ["id"] = user.teamId },
                ["league"] = new JObject { ["id"] = user.leagueId },
            };
        }

        private static JObject GameItemJson(GameItem item)
        {
            return new JObject
            {
                ["id"] = item.id,
                ["game_item_id"] = item.gameItemId,
                ["experience_point"] = item.experiencePoint,
                ["extension"] = item.extension,
                ["active_skill_id"] = item.activeSkillId,
                ["normal_skill_id"] = item.normalSkillId,
            };
        }
    }
}
