/*
 * Holds the reply to joining a first team: the team data and the user's tutorial phase. Each is
 * null if its key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class JoinFirstTeamResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("team")]
        public TeamLargeData team;

        [Newtonsoft.Json.JsonProperty("user_tutorial_phase")]
        public UserTutorialPhaseLargeData userTutorialPhase;
    }
}
