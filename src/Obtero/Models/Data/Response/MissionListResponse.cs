/*
 * Holds the mission list info entries and the user neighbors. Each list stays null when its key is
 * absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MissionListResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("mission_list_info")]
        public System.Collections.Generic.List<MissionInfoData> missionListInfo;

        [Newtonsoft.Json.JsonProperty("user_neighbors")]
        public System.Collections.Generic.List<UserNeighborLargeData> userNeighbors;
    }
}
