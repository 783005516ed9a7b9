/*
 * Holds a Koshien tournament reply: the season, game details, entry team details and a newspaper
 * image name.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class KoshienTournamentResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("season")]
        public SeasonLargeData season;

        [Newtonsoft.Json.JsonProperty("koshien_games")]
        public System.Collections.Generic.List<KoshienGameDetailData> koshienGames;

        [Newtonsoft.Json.JsonProperty("koshien_entry_teams")]
        public System.Collections.Generic.List<KoshienEntryTeamDetailData> koshienEntryTeams;

        /// <summary>
        /// Kept as the raw string sent, and null when the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("newspaper_image_name")]
        public string newspaperImageName;
    }
}
