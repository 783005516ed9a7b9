using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習連合軍詳細Response
    /// </summary>
    [Serializable]
    public class PracticeTeamBattleDetailResponse : AbstractEntity
    { 
        /// <summary>
        /// チームの練習ポイントの配列
        /// </summary>
        [JsonProperty("team_event_points")]
        public List<TeamEventPointLargeData> teamEventPoints;
        
        /// <summary>
        /// ユーザの練習ポイントの配列
        /// </summary>
        [JsonProperty("user_event_points")]
        public List<UserEventPointLargeData> userEventPoints;
        
        /// <summary>
        /// ユーザのランキング
        /// </summary>
        [JsonProperty("event_user_ranking")]
        public EventUserRankingLargeData eventUserRanking;
        
        /// <summary>
        /// 最後にダメージを与えた選手カテゴリアタックボーナス 
        /// </summary>
        [JsonProperty("bonus_damage")]
        public int bonusDamage;

    }
}
