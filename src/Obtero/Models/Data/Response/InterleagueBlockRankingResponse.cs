/*
 * Carries an interleague block ranking reply: a main ranking entry, the list of block rankings,
 * additional Koshien spot data and a nullable revision id, plus pager and timestamps. The pager
 * and both timestamps are virtual properties over private fields, and Newtonsoft fills them
 * through their setters from the keys on their attributes.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class InterleagueBlockRankingResponse : AbstractEntity, DateModifiedAuditEntity, WithPageEntity
    {
        private PagerData _pager;
        private DateTime _createdAt;
        private DateTime _updatedAt;

        [Newtonsoft.Json.JsonProperty("interleague_block_ranking")]
        public BlockRankingNormalData interleagueBlockRanking;

        [Newtonsoft.Json.JsonProperty("block_rankings")]
        public System.Collections.Generic.List<BlockRankingData> blockRankings;

        [Newtonsoft.Json.JsonProperty("additional_koshien_spots")]
        public System.Collections.Generic.List<AdditionalKoshienSpotData> additionalKoshienSpots;

        /// <summary>
        /// Nullable, so a missing key or a JSON null reads as null instead of 0.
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
        /// Read through DateTimeConverter instead of Newtonsoft's built-in date handling. If the
        /// key is absent, the converter is not called and the value stays default(DateTime).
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
