using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習レイドResponse 
    /// </summary>
    [Serializable]
    public class PracticeRaidUserResponseBase : AbstractEntity
    { 
        
        
        /// <summary>
        /// ユーザの練習レイド情報
        /// </summary>
        [JsonProperty("user_raid")]
        public UserRaidLargeData userRaid;
        
        /// <summary>
        /// ユーザの練習ポイントの配列
        /// </summary>
        [JsonProperty("user_event_points")]
        public List<UserEventPointLargeData> userEventPoints;
        
        /// <summary>
        /// ストーリー 
        /// </summary>
        [JsonProperty("story")]
        public StoryData story;
        
        /// <summary>
        /// ユーザのランキング
        /// </summary>
        [JsonProperty("event_user_ranking")]
        public EventUserRankingLargeData eventUserRanking;

    }
}
