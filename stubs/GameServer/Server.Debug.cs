// Game server stand-in: the developers' debug endpoints, each applying its grant or change to the kept users and games.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>Each of today's games without an opponent gets a team of its league that has no game today; today's
        /// games are matched then.</summary>
        [Endpoint("debug/game/draw_lots", Needs.NoVersion)]
        private object DebugGameDrawLots(Call call)
        {
            List<Game> today = games.Where(g => g.playAt.Date == DateTime.Today).ToList();
            foreach (Game game in today.Where(g => g.topTeamId == 0 || g.bottomTeamId == 0))
            {
                // 0 (no opponent still) when every team of the league plays today.
                long drawn = teams.Where(t => t.leagueId == game.leagueId && !today.Any(g => IsIn(g, t.id))).Select(t => t.id).FirstOrDefault();
                if (game.topTeamId == 0)
                {
                    game.topTeamId = drawn;
                }
                else
                {
                    game.bottomTeamId = drawn;
                }
            }
            scheduleStatus = 1;
            return new JObject();
        }

        [Endpoint("debug/game/announce_starter", Needs.NoVersion)]
        private object DebugGameAnnounceStarter(Call call)
        {
            Game game = FindGame(call.Long("game_id"));
            game.gameStatus = Math.Max(game.gameStatus, GAME_STATUS_AFTER_STARTING_MEMBERS);
            return new JObject();
        }

        /// <summary>The game plays its next inning, a run for the top team in an odd one, for the bottom team in an
        /// even one.</summary>
        [Endpoint("debug/game/start_inning", Needs.NoVersion)]
        private object DebugGameStartInning(Call call)
        {
            Game game = FindGame(call.Long("game_id"));
            game.gameStatus = GAME_STATUS_PLAY_INNING;
            game.currentInning++;
            if (game.currentInning % 2 == 1)
            {
                game.topScore++;
            }
            else
            {
                game.bottomScore++;
            }
            return new JObject();
        }

        /// <summary>The game ends, so the season's record counts it.</summary>
        [Endpoint("debug/game/post_process", Needs.NoVersion)]
        private object DebugGamePostProcess(Call call)
        {
            FindGame(call.Long("game_id")).gameStatus = GAME_STATUS_ENDED;
            return new JObject();
        }

        [Endpoint("debug/game/set_active_skill", Needs.NoVersion)]
        private object DebugGameSetActiveSkill(Call call)
        {
            FindUser(call.Long("user_id"));
            // The skill must be given; the games keep no skills.
            call.Int("skill_id");
            return new JObject();
        }

        [Endpoint("debug/gold/receive", Needs.NoVersion)]
        private object DebugGoldReceive(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            user.gold += call.Int("gold");
            return UserInfo(user);
        }

        [Endpoint("debug/coin/receive", Needs.NoVersion | Needs.Session)]
        private object DebugCoinReceive(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            user.coin += call.Int("coin");
            return UserInfo(user);
        }

        [Endpoint("debug/coin/subtract", Needs.NoVersion | Needs.Session)]
        private object DebugCoinSubtract(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            user.coin = Math.Max(0, user.coin - call.Int("coin"));
            return UserInfo(user);
        }

        [Endpoint("debug/user_item/receive", Needs.NoVersion | Needs.Session)]
        private object DebugUserItemReceive(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            int itemId = call.Int("item_id");
            int held;
            user.items.TryGetValue(itemId, out held);
            user.items[itemId] = held + call.Int("amount");
            return UserInfo(user);
        }

        /// <summary>Takes one of the item from the session's user.</summary>
        [Endpoint("debug/user_item/subtract", Needs.NoVersion | Needs.Session)]
        private object DebugUserItemSubtract(Call call)
        {
            int itemId = call.Int("item_id");
            int held;
            if (!call.user.items.TryGetValue(itemId, out held))
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "item " + itemId + " not held");
            }
            if (held <= 1)
            {
                call.user.items.Remove(itemId);
            }
            else
            {
                call.user.items[itemId] = held - 1;
            }
            return UserInfo(call.user);
        }

        [Endpoint("debug/item/receive_game_item", Needs.NoVersion | Needs.Session)]
        private object DebugReceiveGameItem(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            int gameItemId = call.Int("game_item_id");
            for (int i = call.Int("amount"); i > 0; i--)
            {
                AddGameItem(user, gameItemId);
            }
            return UserInfo(user);
        }

        [Endpoint("debug/item/receive_experience_point", Needs.NoVersion)]
        private object DebugReceiveExperiencePoint(Call call)
        {
            long userGameItemId = call.Long("user_game_item_id");
            GameItem item = users.SelectMany(u => u.gameItems).FirstOrDefault(g => g.id == userGameItemId);
            if (item == null)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "no user game item " + userGameItemId);
            }
            item.experiencePoint += call.Int("experience_point");
            return new JObject { ["user_game_item"] = GameItemJson(item) };
        }

        private GameItem FindGameItem(User user, int gameItemId)
        {
            GameItem item = user.gameItems.FirstOrDefault(g => g.gameItemId == gameItemId);
            if (item == null)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "game item " + gameItemId + " not held");
            }
            return item;
        }

        [Endpoint("debug/item/receive_extension", Needs.NoVersion)]
        private object DebugReceiveExtension(Call call)
        {
            GameItem item = FindGameItem(FindUser(call.Long("user_id")), call.Int("game_item_id"));
            item.extension++;
            return new JObject { ["user_game_item"] = GameItemJson(item) };
        }

        [Endpoint("debug/item/equip_item_skill", Needs.NoVersion)]
        private object DebugEquipItemSkill(Call call)
        {
            GameItem item = FindGameItem(FindUser(call.Long("user_id")), call.Int("game_item_id"));
            item.activeSkillId = call.Int("active_skill_id");
            item.normalSkillId = call.Int("normal_skill_id");
            return new JObject { ["user_game_item"] = GameItemJson(item) };
        }

        [Endpoint("debug/gacha_point/receive", Needs.NoVersion)]
        private object DebugGachaPointReceive(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            user.gachaPoint += call.Int("gacha_point");
            return UserInfo(user);
        }

        [Endpoint("debug/gift/grant", Needs.NoVersion | Needs.Session)]
        private object DebugGiftGrant(Call call)
        {
            JObject gift = new JObject
            {
                ["gift_id"] = call.Int("gift_id"),
                ["product_type"] = call.Int("product_type"),
                ["product_number"] = call.Int("product_number"),
                ["amount"] = call.Int("amount"),
            };
            call.user.gifts.Add(gift);
            return new JObject { ["user_gifts"] = new JArray(call.user.gifts) };
        }

        private LoginBonus LoginBonusOf(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            int campaignId = call.Int("login_campaign_id");
            LoginBonus bonus;
            if (!user.loginBonuses.TryGetValue(campaignId, out bonus))
            {
                bonus = user.loginBonuses[campaignId] = new LoginBonus();
            }
            return bonus;
        }

        private static JObject LoginBonusJson(LoginBonus bonus)
        {
            return new JObject { ["login_days_count"] = bonus.loginDaysCount, ["last_login_at"] = bonus.lastLoginAt };
        }

        [Endpoint("debug/login_bonus/change_login_days_count", Needs.NoVersion | Needs.Session)]
        private object DebugChangeLoginDaysCount(Call call)
        {
            LoginBonus bonus = LoginBonusOf(call);
            bonus.loginDaysCount = call.Int("login_days_count");
            return new JObject { ["login_bonus"] = LoginBonusJson(bonus) };
        }

        [Endpoint("debug/login_bonus/change_last_login_at", Needs.NoVersion | Needs.Session)]
        private object DebugChangeLastLoginAt(Call call)
        {
            DateTime lastLoginAt;
            if (!DateTime.TryParseExact(call.Text("last_login_at"), "s", CultureInfo.InvariantCulture, DateTimeStyles.None, out lastLoginAt))
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "last_login_at is not a date");
            }
            LoginBonus bonus = LoginBonusOf(call);
            bonus.lastLoginAt = lastLoginAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return new JObject { ["login_bonus"] = LoginBonusJson(bonus) };
        }

        [Endpoint("debug/stamina/subtract", Needs.NoVersion)]
        private object DebugStaminaSubtract(Call call)
        {
            Player player = FindPlayer(call.Long("player_id"));
            player.stamina = Math.Max(0, player.stamina - call.Int("stamina"));
            return new JObject { ["stamina"] = player.stamina };
        }

        [Endpoint("debug/stamina/receive", Needs.NoVersion)]
        private object DebugStaminaReceive(Call call)
        {
            Player player = FindPlayer(call.Long("player_id"));
            player.stamina += call.Int("stamina");
            return new JObject { ["stamina"] = player.stamina };
        }

        [Endpoint("debug/tutorial/set_tutorial_phase_id", Needs.NoVersion)]
        private object DebugSetTutorialPhaseId(Call call)
        {
            User user = FindUser(call.Long("user_id"));
            user.tutorialPhaseId = call.Int("tutorial_phase_id");
            return UserInfo(user);
        }
    }
}
