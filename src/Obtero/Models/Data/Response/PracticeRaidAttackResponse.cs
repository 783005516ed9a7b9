/*
 * Adds the consumed items and the enemy-defeat story to the shared raid response fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習レイドアタックResponse
    /// </summary>
    [Serializable]
    public class PracticeRaidAttackResponse : PracticeRaidUserResponseBase
    { 
        
        /// <summary>
        /// 消費したユーザアイテム（消費型）一覧 
        /// </summary>
        [JsonProperty("user_items")]
        public List<UserItemLargeData> userItems;
        
        /// <summary>
        /// 敵を倒した際のストーリー
        /// </summary>
        [JsonProperty("encount_story")]
        public StoryData encountStory;
        /// <summary>
        /// Overwrites userRaid, userEventPoints, story and eventUserRanking with the references
        /// from data, while userItems and encountStory stay as they were. A null data throws
        /// NullReferenceException, and null fields in data replace existing values.
        /// </summary>
        public virtual void Merge(PracticeRaidUserResponseBase data) {
		    this.userRaid = data.userRaid;
		    this.userEventPoints = data.userEventPoints;
		    this.story = data.story;
		    this.eventUserRanking = data.eventUserRanking;
	    }
    }
}
