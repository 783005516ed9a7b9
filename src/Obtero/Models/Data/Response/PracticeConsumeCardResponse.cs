using System;
using Newtonsoft.Json;


namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習カード使用Response 
    /// </summary>
    [Serializable]
    public class PracticeConsumeCardResponse : AbstractEntity
    { 
        /// <summary>
        /// ユーザアイテム（消費型） 
        /// </summary>
        [JsonProperty("user_item")]
        public UserItemLargeData userItem;
        
        /// <summary>
        /// 練習カード結果 
        /// </summary>
        [JsonProperty("card_result")]
        public object cardResult;
    }
}
