using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習詳細Response 
    /// </summary>
    [Serializable]
    public class PracticeDetailResponse : AbstractEntity
    { 
        
        /// <summary>
        /// ユーザのファシリティ一覧
        /// </summary>
        [JsonProperty("user_facilities")]
        public List<UserFacilityLargeData> userFacilities;
        
        /// <summary>
        /// ペア練習選手情報一覧
        /// </summary>
        [JsonProperty("pair_training_players")]
        public List<PairTrainingPlayerData> pairTrainingPlayers;
    }
}
