/*
 * Carries an interleague team ranking reply, built like the block ranking reply. It has one
 * TeamRankingNormalData entry, a list of team rankings, a nullable revision id, and pager and
 * timestamp properties backed by private fields that Newtonsoft writes through their setters.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class InterleagueTeamRankingResponse : AbstractEntity, DateModifiedAuditEntity, WithPageEntity
    {
        private PagerData _pager;
        private DateTime _createdAt;
        private DateTime _updatedAt;

        [Newtonsoft.Json.JsonProperty("interleague_team_ranking")]
        public TeamRankingNormalData interleagueTeamRanking;

        [Newtonsoft.Json.JsonProperty("team_rankings")]
        public System.Collections.Generic.List<TeamRankingData> teamRankings;

        /// <summary>
        /// Same key as in InterleagueBlockRankingResponse. It is null when the reply omits it.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("interleague_ranking_revision_id")]
        public System.Nullable<int> interleagueRankingRevisionId;

        [Newtonsoft.Json.JsonProperty("pager")]
        virtual public PagerData pager
        {
            get { return _pager; }
            set { _pager = value; }
        }

        /// <summary>
        /// Both timestamps go through DateTimeConverter when present and stay default(DateTime)
        /// when missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("created_at")]
        [Newtonsoft.Json.JsonConverter(typeof(DateTimeConverter))]
        virtual public DateTime createdAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }

        [Newtonsoft.Json.JsonProperty("updated_at")]
        [Newtonsoft.Json.JsonConverter(typeof(DateTimeConverter))]
        virtual public DateTime updatedAt
        {
            get { return _updatedAt; }
            set { _updatedAt = value; }
        }
    }
}
