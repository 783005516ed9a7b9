using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// お知らせ詳細Response 
    /// </summary>
    [Serializable]
    public class NewsDetailResponse : AbstractEntity
    {
        
        /// <summary>
        /// お知らせ 
        /// </summary>
        [JsonProperty("news")]
        public NewsLargeData news;
    }
}
