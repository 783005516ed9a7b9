using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習ゲームオーバーResponse 
    /// </summary>
    [Serializable]
    public class PracticeGameoverResponse : AbstractEntity
    { 
        /// <summary>
        /// 消費したユーザアイテム（消費型）一覧 
        /// </summary>
        [JsonProperty("user_items")]
        public List<UserItemLargeData> userItems;
    }
}
