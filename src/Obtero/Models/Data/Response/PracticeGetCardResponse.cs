using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習カード取得Response 
    /// </summary>
    [Serializable]
    public class PracticeGetCardResponse : AbstractEntity
    { 
        /// <summary>
        /// 追加したユーザアイテム（消費型） 
        /// </summary>
        [JsonProperty("user_item")]
        public UserItemLargeData userItem;

    }
}
