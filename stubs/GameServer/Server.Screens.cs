// Game server stand-in: what the screen frame asks for: the footer info, today's games of the user's team, a game's
// detail and the Koshien tournament. The games are a plain list (data/games.json, days counted from today).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Game
    {
        public long id;
        public DateTime playAt;
        /// <summary>In the client's order: 0 before the starting members, 1 after, 2 waiting an inning, 3 playing one,
        /// 4 waiting the deploy, 5 ended, 6 awards given.</summary>
        public int gameStatus;
        public int currentInning;
        public long seasonId;
        public long leagueId;
        public long topTeamId;
        public long bottomTeamId;
        public bool koshien;
    }

    public partial class Server
    {
        public readonly List<Game> games = new List<Game>();
        /// <summary>0 before today's games are matched, 1 after.</summary>
        public int scheduleStatus;
        public int physical;
        public int practiceNotificationCount;
        /// <summary>Seconds the client waits before it asks for the footer info again.</summary>
        public int pollingTimeInterval;

        private void ResetScreens()
        {
            JObject data = ReadData("games.json");
            scheduleStatus = (int)data["schedule_status"];
            games.Clear();
            foreach (JToken game in data["games"])
            {
                games.Add(new Game
                {
                    id = (long)game["id"],
                    playAt = DateTime.Today.AddDays((int)game["day"]) + TimeSpan.Parse((string)game["time"], CultureInfo.InvariantCulture),
                    gameStatus = (int)game["game_status"],
                    currentInning = (int)game["current_inning"],
                    seasonId = (long)game["season_id"],
                    leagueId = (long)game["league_id"],
                    topTeamId = (long)game["top_team_id"],
                    bottomTeamId = (long)game["bottom_team_id"],
                    koshien = (int)game["koshien"] != 0,
                });
            }
            physical = 100;
            practiceNotificationCount = 0;
            pollingTimeInterval = 60;
        }

        [Endpoint("footer/info", Needs.Session)]
        private object FooterInfo(Call call)
        {
            return new JObject
            {
                ["unread_count"] = call.user.gifts.Count,
                ["physical"] = physical,
                ["practice_notification_count"] = practiceNotificationCount,
                ["polling_time_interval"] = pollingTimeInterval,
            };
        }

        [Endpoint("game/list", Needs.Session)]
        private object GameList(Call call)
        {
            IEnumerable<Game> today = games.Where(g => g.playAt.Date == DateTime.Today && (g.topTeamId == call.user.teamId || g.bottomTeamId == call.user.teamId));
            return new JObject
            {
                ["games"] = new JArray(today.OrderBy(g => g.playAt).Select(GameJson)),
                ["schedule_status"] = scheduleStatus,
            };
        }

        /// <summary>The game with the user's side in it: 1 top, 2 bottom, 0 when the user's team does not play.</summary>
        [Endpoint("game/detail", Needs.Session)]
        private object GameDetail(Call call)
        {
            Game game = FindGame(call.Long("game_id"));
            int inning = call.Int("inning");
            if (inning < -1 || inning > game.currentInning)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "game " + game.id + " has no inning " + inning);
            }
            long teamId = call.user.teamId;
            return new JObject
            {
                ["game"] = GameJson(game),
                ["identity_game_inning_type"] = game.topTeamId == teamId ? 1 : (game.bottomTeamId == teamId ? 2 : 0),
            };
        }

        [Endpoint("koshien/tournament", Needs.Session)]
        private object KoshienTournament(Call call)
        {
            long seasonId = call.Long("season_id");
            long leagueId = call.Long("league_id");
            List<Game> koshienGames = games.Where(g => g.koshien && g.seasonId == seasonId && g.leagueId == leagueId).ToList();
            if (koshienGames.Count == 0)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "no Koshien tournament in season " + seasonId + " league " + leagueId);
            }
            return new JObject
            {
                ["season"] = new JObject { ["id"] = seasonId },
                ["koshien_games"] = new JArray(koshienGames.Select(g => new JObject { ["season_id"] = g.seasonId })),
                ["koshien_entry_teams"] = new JArray(koshienGames.SelectMany(g => new[] { g.topTeamId, g.bottomTeamId }).Distinct().Select(id => new JObject { ["team_id"] = id })),
            };
        }

        private Game FindGame(long gameId)
        {
            Game game = games.FirstOrDefault(g => g.id == gameId);
            if (game == null)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "no game " + gameId);
            }
            return game;
        }

        private static JObject GameJson(Game game)
        {
            return new JObject
            {
                ["id"] = game.id,
                ["game_status"] = game.gameStatus,
                ["play_at"] = game.playAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                ["current_inning"] = game.currentInning,
                ["season_id"] = game.seasonId,
                ["league_id"] = game.leagueId,
                ["koshien_game"] = game.koshien ? new JObject { ["season_id"] = game.seasonId } : null,
            };
        }
    }
}
