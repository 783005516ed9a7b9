using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習連合軍アタックResponse
    /// </summary>
    [Serializable]
    public class PracticeTeamBattleAttackResponse : AbstractEntity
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
        /// 消費したユーザアイテム（消費型） 
        /// </summary>
        [JsonProperty("user_items")]
        public List<UserItemLargeData> userItems;

    }
}
