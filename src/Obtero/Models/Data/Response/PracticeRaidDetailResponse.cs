/*
 * Adds a bonus damage value to the shared raid response fields.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習レイド詳細Response
    /// </summary>
    [Serializable]
    public class PracticeRaidDetailResponse : PracticeRaidUserResponseBase
    { 
        
        /// <summary>
        /// ボーナスダメージ
        /// </summary>
        [JsonProperty("bonus_damage")]
        public int bonusDamage;
        
        /// <summary>
        /// Copies the same four inherited fields by reference, just as the attack response's Merge
        /// does; bonusDamage is left untouched.
        /// </summary>
        public virtual void Merge(PracticeRaidUserResponseBase data) {
		    this.userRaid = data.userRaid;
		    this.userEventPoints = data.userEventPoints;
		    this.story = data.story;
		    this.eventUserRanking = data.eventUserRanking;
	    }
    }
}
