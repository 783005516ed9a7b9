using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習カード一覧Response 
    /// </summary>
    [Serializable]
    public class PracticeCardListResponse : AbstractEntity
    { 
        /// <summary>
        /// ユーザアイテム（消費型）一覧 
        /// </summary>
        [JsonProperty("user_items")]
        public List<UserItemLargeData> userItems;
        
        /// <summary>
        /// カード履歴 
        /// </summary>
        [JsonProperty("card_result_history")]
        public PracticeCardResultHistoryData cardResultHistory;

    }
}
