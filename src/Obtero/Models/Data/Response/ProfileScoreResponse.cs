using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// プロフィールスコアResponse 
    /// </summary>
    [Serializable]
    public class ProfileScoreResponse : AbstractEntity
    { 
        
        /// <summary>
        /// シーズンの採点
        /// </summary>
        [JsonProperty("player_season_scores")]
        public PlayerSeasonScoreData playerSeasonScores;
        
        /// <summary>
        /// 主力選手賞 
        /// </summary>
        [JsonProperty("player_trophies")]
        public List<PlayerTrophyLargeData> playerTrophies;
        
        /// <summary>
        /// 合計の評点 
        /// </summary>
        [JsonProperty("player_total_scores")]
        public PlayerTotalScoreData playerTotalScores;
        
        

    }
}
