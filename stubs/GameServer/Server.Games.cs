// Game server stand-in: the games of the teams (data/games.json, days counted from today): today's games of the user's
// team with the season's win, loss and rank, a game's detail for an inning, a day's history back to its start, and the
// Koshien tournament of a season and league.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Team
    {
        public long id;
        public long leagueId;
        public string name;
    }

    public class Game
    {
        public long id;
        public DateTime playAt;
        /// <summary>In the client's order: 0 before the starting members, 1 after, 2 waiting an inning, 3 playing one,
        /// 4 waiting the deploy, 5 awards given, 6 ended.</summary>
        public int gameStatus;
        public int currentInning;
        public long seasonId;
        public long leagueId;
        // A side is 0 until the lots draw its team.
        public long topTeamId;
        public long bottomTeamId;
        public int topScore;
        public int bottomScore;
        public bool koshien;
    }

    public partial class Server
    {
        private const int GAME_STATUS_AFTER_STARTING_MEMBERS = 1;
        private const int GAME_STATUS_PLAY_INNING = 3;
        private const int GAME_STATUS_ENDED = 6;

        public readonly List<Team> teams = new List<Team>();
        public readonly List<Game> games = new List<Game>();
        /// <summary>0 before today's games are matched, 1 after.</summary>
        public int scheduleStatus;

        private void ResetGames()
        {
            JObject data = ReadData("games.json");
            scheduleStatus = (int)data["schedule_status"];
            teams.Clear();
            teams.AddRange(data["teams"].Select(team => new Team { id = (long)team["id"], leagueId = (long)team["league_id"], name = (string)team["name"] }));
            games.Clear();
            foreach (JToken game in data["games"])
            {
                int[] score = game["score"].ToObject<int[]>();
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
                    topScore = score[0],
                    bottomScore = score[1],
                    koshien = (int)game["koshien"] != 0,
                });
            }
        }

        [Endpoint("game/list", Needs.Session)]
        private object GameList(Call call)
        {
            return new JObject
            {
                ["games"] = TeamGames(call.user, DateTime.Today),
                ["schedule_status"] = scheduleStatus,
                ["season_team_ranking"] = SeasonTeamRanking(call.user),
            };
        }

        /// <summary>The user's team's games of that day, and the day its first game was played.</summary>
        [Endpoint("game/history", Needs.Session)]
        private object GameHistory(Call call)
        {
            DateTime date;
            if (!DateTime.TryParseExact(call.Text("date"), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new ApiError(ERROR_BAD_REQUEST, 2, "date is not yyyy-MM-dd");
            }
            IEnumerable<Game> played = games.Where(g => IsIn(g, call.user.teamId));
            DateTime start = played.Any() ? played.Min(g => g.playAt).Date : DateTime.Today;
            return new JObject
            {
                ["games"] = TeamGames(call.user, date),
                ["history_start_date"] = start.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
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
                ["game"] = GameJson(game, teamId),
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

        private JArray TeamGames(User user, DateTime date)
        {
            return new JArray(games.Where(g => g.playAt.Date == date && IsIn(g, user.teamId)).OrderBy(g => g.playAt).Select(g => GameJson(g, user.teamId)));
        }

        /// <summary>Wins and losses of the current season's league games that have ended; the rank among the teams
        /// of the league by wins, then fewest losses (0 until the team has such a game).</summary>
        private JObject SeasonTeamRanking(User user)
        {
            long seasonId = (long)ReadData(startupFileName)["current_season"]["id"];
            List<Game> season = games.Where(g => g.seasonId == seasonId && !g.koshien && g.gameStatus == GAME_STATUS_ENDED).ToList();
            Func<long, int[]> record = teamId => new[]
            {
                season.Count(g => (g.topTeamId == teamId && g.topScore > g.bottomScore) || (g.bottomTeamId == teamId && g.bottomScore > g.topScore)),
                season.Count(g => (g.topTeamId == teamId && g.topScore < g.bottomScore) || (g.bottomTeamId == teamId && g.bottomScore < g.topScore)),
            };
            int[] own = record(user.teamId);
            int rank = 0;
            if (season.Any(g => IsIn(g, user.teamId)))
            {
                rank = 1 + teams.Where(t => t.leagueId == user.leagueId).Select(t => record(t.id))
                    .Count(r => r[0] > own[0] || (r[0] == own[0] && r[1] < own[1]));
            }
            return new JObject { ["win"] = own[0], ["lose"] = own[1], ["rank"] = rank };
        }

        private static bool IsIn(Game game, long teamId)
        {
            return game.topTeamId == teamId || game.bottomTeamId == teamId;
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

        /// <summary>A game as the user's team sees it: the other team is the one it plays (the bottom team when it is
        /// not in the game).</summary>
        private JObject GameJson(Game game, long teamId)
        {
            long otherId = game.topTeamId == teamId ? game.bottomTeamId : (game.bottomTeamId == teamId ? game.topTeamId : game.bottomTeamId);
            Team other = teams.FirstOrDefault(t => t.id == otherId);
            return new JObject
            {
                ["id"] = game.id,
                ["game_status"] = game.gameStatus,
                ["play_at"] = game.playAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                ["current_inning"] = game.currentInning,
                ["season_id"] = game.seasonId,
                ["league_id"] = game.leagueId,
                ["koshien_game"] = game.koshien ? new JObject { ["season_id"] = game.seasonId } : null,
                ["other_team"] = new JObject { ["id"] = otherId, ["name"] = other != null ? other.name : null },
            };
        }
    }
}
