/*
 * Adds a level-up story to the shared derby response fields.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// ダービー練習詳細Response
    /// </summary>
    [Serializable]
    public class PracticeDerbyDetailResponse : PracticeDerbyUserResponseBase
    { 
        /// <summary>
        /// レベルアップボイス
        /// </summary>
        [JsonProperty("levelup_story")]
        public StoryData levelupStory;
        
        /// <summary>
        /// Copies the four inherited fields from data by reference, so both objects then share the
        /// same lists; levelupStory keeps its own value.
        /// </summary>
        public virtual void Merge(PracticeDerbyUserResponseBase data) {
		    this.userDerby = data.userDerby;
		    this.userEventPoints = data.userEventPoints;
		    this.story = data.story;
		    this.eventUserRankings = data.eventUserRankings;

	    }
    }
}
