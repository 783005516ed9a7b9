using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// プロフィール簡易Response 
    /// </summary>
    [Serializable]
    public class ProfileSimpleResponse : AbstractEntity
    { 
        
        /// <summary>
        /// プロフィールの選手
        /// </summary>
        [JsonProperty("player")]
        public ProfilePlayerSimpleData player;
        
        /// <summary>
        /// 対象ユーザとのフレンド状態
        /// </summary>
        [JsonProperty("friend_status")]
        public int friendStatus;
    }
}
