using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// ダービー練習Response
    /// </summary>
    [Serializable]
    public class PracticeDerbyUserResponseBase : AbstractEntity
    { 
        /// <summary>
        /// ユーザのダービー情報
        /// </summary>
        [JsonProperty("user_derby")]
        public UserDerbyLargeData userDerby;
        
        /// <summary>
        /// ユーザのイベント練習ポイント情報一覧
        /// </summary>
        [JsonProperty("user_event_points")]
        public List<UserEventPointLargeData> userEventPoints;
        
        /// <summary>
        /// ストーリー 
        /// </summary>
        [JsonProperty("story")]
        public StoryData story;
        
        /// <summary>
        /// ユーザのイベント順位情報一覧
        /// </summary>
        [JsonProperty("event_user_rankings")]
        public List<EventUserRankingLargeData> eventUserRankings;

    }
}
