// Game server stand-in: the tutorial (its data from data/tutorial*.json, check points guarded by a
// challenge and its response, the first game's template for a position, the phase moved on after it)
// and the name check.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        public const int ERROR_INVALID_NAME = 1010;
        public const int ERROR_CHALLENGE = 1017;
        public const int NAME_MAX_LENGTH = 8;
        private const string CHALLENGE_KEY = "kwt-challenge-key";

        /// <summary>Check points passed, by device UUID.</summary>
        public readonly Dictionary<string, SortedSet<int>> checkPoints = new Dictionary<string, SortedSet<int>>();
        /// <summary>Check points passed, by user id.</summary>
        public readonly Dictionary<long, SortedSet<int>> userCheckPoints = new Dictionary<long, SortedSet<int>>();
        private readonly HashSet<string> _challenges = new HashSet<string>();

        private void ResetTutorial()
        {
            checkPoints.Clear();
            userCheckPoints.Clear();
            _challenges.Clear();
        }

        [Endpoint("player/check_name", Needs.Session)]
        private object CheckName(Call call)
        {
            string name = call.Text("name").Trim();
            if (name.Length == 0 || name.Length > NAME_MAX_LENGTH)
            {
                throw new ApiError(ERROR_INVALID_NAME, 0, "a name has 1 to " + NAME_MAX_LENGTH + " characters");
            }
            return new JObject();
        }

        [Endpoint("tutorial/tutorial_json", Needs.Session)]
        private object TutorialJson(Call call)
        {
            JObject tutorial = ReadData("tutorial.json");
            foreach (string key in new[] { "player", "player_after_practice" })
            {
                tutorial[key]["id"] = call.user.players[0].id;
                tutorial[key]["user_id"] = call.user.id;
                tutorial[key]["avatar_id"] = call.Int("avatar_id");
            }
            return tutorial;
        }

        [Endpoint("challenge")]
        private object Challenge(Call call)
        {
            string challenge = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            _challenges.Add(challenge);
            return new JObject { ["challenge"] = challenge };
        }

        /// <summary>Recorded only for a challenge this server gave, with its HMAC as the response.</summary>
        [Endpoint("tutorial/pass_check_point")]
        private object PassCheckPoint(Call call)
        {
            string challenge = call.Text("challenge");
            string expected = Convert.ToHexString(Hmac(Encoding.UTF8.GetBytes(CHALLENGE_KEY), challenge)).ToLowerInvariant();
            if (!_challenges.Contains(challenge) || call.Text("response") != expected)
            {
                throw new ApiError(ERROR_CHALLENGE, 0, "challenge failed");
            }
            string uuid = call.Text("uuid");
            if (!checkPoints.ContainsKey(uuid))
            {
                checkPoints[uuid] = new SortedSet<int>();
            }
            checkPoints[uuid].Add(call.Int("check_point"));
            return new JObject();
        }

        [Endpoint("tutorial/pass_check_point_user", Needs.Session)]
        private object PassCheckPointUser(Call call)
        {
            if (!userCheckPoints.ContainsKey(call.user.id))
            {
                userCheckPoints[call.user.id] = new SortedSet<int>();
            }
            userCheckPoints[call.user.id].Add(call.Int("check_point"));
            return new JObject();
        }

        [Endpoint("tutorial/team_select_json", Needs.Session)]
        private object TutorialTeamSelectJson(Call call)
        {
            return ReadData("tutorial_team_select.json");
        }

        [Endpoint("tutorial/game_const_json", Needs.Session)]
        private object TutorialGameConstJson(Call call)
        {
            return ReadData("tutorial_game_const.json");
        }

        /// <summary>The first game's template: the user's player takes the place of the team-mate at that position.</summary>
        [Endpoint("tutorial/game_json", Needs.Session)]
        private object TutorialGameJson(Call call)
        {
            int position = call.Int("position_type");
            if (position < 1 || position > 9)
            {
                throw new ApiError(ERROR_BAD_REQUEST, 0, "no position " + position);
            }
            JObject game = ReadData("tutorial_game.json");
            JArray players = (JArray)game["game_teams"]["teams"][0]["players"];
            players.First(p => p["position_type"].Type == JTokenType.Integer && (int)p["position_type"] == position).Remove();
            return game;
        }

        [Endpoint("tutorial/complete_first_time_game", Needs.Session)]
        private object CompleteFirstTimeGame(Call call)
        {
            call.user.tutorialPhaseId++;
            return new JObject { ["user_tutorial_phase"] = TutorialPhaseJson(call.user) };
        }

        private static JObject TutorialPhaseJson(User user)
        {
            return new JObject { ["tutorial_phase_id"] = user.tutorialPhaseId };
        }

        [Endpoint("tutorial/extension_json", Needs.Session)]
        private object TutorialExtensionJson(Call call)
        {
            return ReadData("tutorial_extension.json");
        }
    }
}
