/*
 * Adds the consumed items to the shared derby response fields.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// ダービー練習終了Response
    /// </summary>
    [Serializable]
    public class PracticeDerbyCompleteResponse : PracticeDerbyUserResponseBase
    { 
        /// <summary>
        /// 消費したユーザアイテム（消費型）一覧 
        /// </summary>
        [JsonProperty("user_items")]
        public List<UserItemLargeData> userItems;
        /// <summary>
        /// Replaces the four inherited fields with references taken from data and leaves userItems
        /// as it was. Null fields in data overwrite existing values, and a null data throws
        /// NullReferenceException.
        /// </summary>
        public virtual void Merge(PracticeDerbyUserResponseBase data) {
		    this.userDerby = data.userDerby;
		    this.userEventPoints = data.userEventPoints;
		    this.story = data.story;
		    this.eventUserRankings = data.eventUserRankings;

	    }
    }
}
