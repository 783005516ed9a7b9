using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習再開情報Response
    /// </summary>
    [Serializable]
    public class PracticeResumeInfoResponse : AbstractEntity
    { 
	    /// <summary>
        /// カード一覧情報 
        /// </summary>
        [JsonProperty("card_list_info")]
        public PracticeCardListResponse cardListInfo;
        
        /// <summary>
        /// 練習レイド情報 
        /// </summary>
        [JsonProperty("practice_raid_info")]
        public PracticeRaidInfoResponse practiceRaidInfo;
        
        /// <summary>
        /// 練習連合軍情報 
        /// </summary>
        [JsonProperty("practice_team_battle_info")]
        public PracticeTeamBattleInfoResponse practiceTeamBattleInfo;
        
        /// <summary>
        /// 練習ダービー情報 
        /// </summary>
        [JsonProperty("practice_derby_info")]
        public PracticeDerbyInfoResponse practiceDerbyInfo;
    }
}
