using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// チーム員一覧Response
    /// </summary>
    [Serializable]
    public class PlayerListResponse : AbstractEntity
    { 
        /// <summary>
        /// 選手
        /// </summary>
        [JsonProperty("players")]
        public List<PlayerLargeData> players;
        
        /// <summary>
        /// 現在のユーザー
        /// </summary>
        [JsonProperty("user")]
        public UserMinimumData user;
        
        /// <summary>
        /// 使用アイテム
        /// </summary>
        [JsonProperty("equipped_user_game_items")]
        public List<EquippedUserGameItemData> equippedUserGameItems;
    }
}
