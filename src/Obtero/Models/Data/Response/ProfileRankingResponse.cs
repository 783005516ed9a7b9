/*
 * Holds a season player ranking, the user's own ranking rows and a revision ID, with created and
 * updated timestamps and a pager. The timestamps and the pager are virtual properties over private
 * fields, each bound to a JSON key, while the ranking data are public fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Models.Const;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// プロフィールのランキングResponse
    /// </summary>
    [Serializable]
    public class ProfileRankingResponse : AbstractEntity, DateModifiedAuditEntity, WithPageEntity
    { 
        /// <summary>
        /// 選手ランキング 
        /// </summary>
        [JsonProperty("season_player_ranking")]
        public SeasonPlayerRankingLargeData seasonPlayerRanking;
        
        /// <summary>
        /// 自分の選手ランキング 
        /// </summary>
        [JsonProperty("player_rankings")]
        public List<SeasonPlayerRankingDetailData> playerRankings;
        
        /// <summary>
        /// リビジョンID
        /// </summary>
        [JsonProperty("season_ranking_revision_id")]
        public int? seasonRankingRevisionId;
        
        /// <summary>
        /// ユーザの作成された日付
        /// </summary>
        private DateTime _createdAt;
        /// <summary>
        /// Read through DateTimeConverter; DateTime is not nullable, so a missing key leaves
        /// DateTime.MinValue.
        /// </summary>
        [JsonProperty("created_at"), JsonConverter(typeof(DateTimeConverter))]
        public virtual DateTime createdAt
        {
            get { return _createdAt; }
            set { _createdAt = value; }
        }
        /// <summary>
        /// ユーザの変更された日付
        /// サーバサイドで変更することを意図している。クライアントでセットするのは理由もなしにやめてほしい
        /// </summary>
        DateTime _updatedAt;
        /// <summary>
        /// The setter is public so deserialization can write it, and the property is virtual so
        /// subclasses may override both accessors.
        /// </summary>
        [JsonProperty("updated_at"), JsonConverter(typeof(DateTimeConverter))]
        public virtual DateTime updatedAt
        {
            get { return _updatedAt; }
            set { _updatedAt = value; }
        }
        /// <summary>
        /// Has no initializer, so pager is null unless the JSON supplies "pager".
        /// </summary>
        PagerData _pager;
        [JsonProperty("pager")]
        public virtual PagerData pager {get { return _pager; }
            set{ _pager = value;}
        }
    }
}
