using System;
using Newtonsoft.Json;


namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// プロフィール詳細Response 
    /// </summary>
    [Serializable]
    public class ProfileDetailResponse : AbstractEntity
    { 
        
        /// <summary>
        /// プロフィールの選手
        /// </summary>
        [JsonProperty("player")]
        public ProfilePlayerData player;
        
        /// <summary>
        /// ユーザ
        /// </summary>
        [JsonProperty("user")]
        public UserMinimumData user;
        
        /// <summary>
        /// 対象ユーザとのフレンド状態
        /// </summary>
        [JsonProperty("friend_status")]
        public int friendStatus;
        
        /// <summary>
        /// 仲良し度（ フレンドの時のみ入る ）
        /// </summary>
        [JsonProperty("friendship")]
        public int? friendship;
    }
}
