using System;
using Newtonsoft.Json;


namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// プロフィールの選手詳細Response
    /// </summary>
    [Serializable]
    public class ProfilePlayerDetailResponse : AbstractEntity
    { 
        
        /// <summary>
        /// プロフィール選手 
        /// </summary>
        [JsonProperty("player")]
        public ProfilePlayerDetailPlayerData player;
        
        /// <summary>
        /// 主力選手賞
        /// </summary>
        [JsonProperty("trophy")]
        public PlayerTrophyLargeData trophy;
        
        /// <summary>
        /// 主力選手賞を取った数 
        /// </summary>
        [JsonProperty("trophy_count")]
        public int trophyCount;
        

    }
}
