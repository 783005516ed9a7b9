using System;

using Newtonsoft.Json;
using Obtero.Models.Const;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習開始Response 
    /// </summary>
    [Serializable]
    public class PracticeStartResponse : AbstractEntity
    { 
        /// <summary>
        /// 現在体力  
        /// </summary>
        [JsonProperty("current_physical")]
        public int currentPhysical;
        
        /// <summary>
        /// 現在体力更新日時 
        /// </summary>
        [JsonProperty("physical_updated_at"), JsonConverter(typeof(DateTimeConverter))]
        public DateTime physicalUpdatedAt;
        
        /// <summary>
        /// チームが所持しているコイン
        /// </summary>
        [JsonProperty("coin")]
        public int coin;

    }
}
