/*
 * Holds a block's detail, the team's season ranking, a list of team rankings and a revision ID,
 * with a pager and created and updated timestamps. As in the player ranking response, the pager
 * and the timestamps are virtual properties over private fields bound to JSON keys, and the rest
 * are public fields. seasonRankingRevisionId is nullable, so a missing ID stays null, not 0.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Models.Const;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// プロフィールのチームランキングResponse
    /// </summary>
    [Serializable]
    public class ProfileTeamRankingResponse : AbstractEntity, DateModifiedAuditEntity, WithPageEntity
    { 
        /// <summary>
        /// ブロック詳細 
        /// </summary>
        [JsonProperty("block")]
        public BlockDetailData block;
        
        /// <summary>
        /// シーズンのチームランキング 
        /// </summary>
        [JsonProperty("season_team_ranking")]
        public TeamRankingNormalData seasonTeamRanking;
        
        /// <summary>
        /// チームランキング一覧 
        /// </summary>
        [JsonProperty("team_rankings")]
        public List<TeamRankingData> teamRankings;
        
        /// <summary>
        /// リビジョンID 
        /// </summary>
        [JsonProperty("season_ranking_revision_id")]
        public int? seasonRankingRevisionId;
        /// <summary>
        /// Stays null when the response has no "pager" key.
        /// </summary>
        PagerData _pager;
        [JsonProperty("pager")]
        public virtual PagerData pager {get { return _pager; }
            set{ _pager = value;}
        }
		/// <summary>
        /// ユーザの作成された日付
        /// </summary>
        DateTime _createdAt;
        /// <summary>
        /// Read through DateTimeConverter; an absent key leaves DateTime.MinValue.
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
        /// The accessors pass straight through to _updatedAt with no checks.
        /// </summary>
        [JsonProperty("updated_at"), JsonConverter(typeof(DateTimeConverter))]
        public virtual DateTime updatedAt
        {
            get { return _updatedAt; }
            set { _updatedAt = value; }
        }
	}
}
