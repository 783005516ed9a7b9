using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習終了Response 
    /// </summary>
    [Serializable]
    public class PracticeCompleteResponse : AbstractEntity
    { 
        /// <summary>
        /// 取得コイン  
        /// </summary>
        [JsonProperty("coin")]
        public int? coin;
        
        /// <summary>
        /// 仲良し度 
        /// </summary>
        [JsonProperty("friendship")]
        public int friendship;
        
        /// <summary>
        /// 練習前の仲良し度 
        /// </summary>
        [JsonProperty("before_friendship")]
        public int beforeFriendship;
        /// <summary>
        /// 選手の情報
        /// </summary>
        [JsonProperty("player")]
        public PlayerLargeData player;
        /// <summary>
        /// 上書きされたユーザアイテム一覧
        /// </summary>
        [JsonProperty("user_items")]
        public List<UserItemLargeData> userItems;
        
        /// <summary>
        /// 上書きされたユーザゲームアイテム  
        /// </summary>
        [JsonProperty("user_game_items")]
        public List<UserGameItemLargeData> userGameItems;
        
        /// <summary>
        /// 上書きされたキューティー用の成長アイテム
        /// </summary>
        [JsonProperty("user_cutie_growth_items")]
        public List<UserCutieGrowthItemData> userCutieGrowthItems;
        
        /// <summary>
        /// 上書きされたキューティー用の治療アイテム  
        /// </summary>
        [JsonProperty("user_cutie_cure_items")]
        public List<UserCutieCureItemData> userCutieCureItems;
        
        /// <summary>
        /// チュートリアルフェーズ情報 
        /// </summary>
        [JsonProperty("user_tutorial_phase")]
        public UserTutorialPhaseLargeData userTutorialPhase;
        
        /// <summary>
        /// 練習解放時の特殊ボイス 
        /// </summary>
        [JsonProperty("event_practice_unlock_story")]
        public StoryData eventPracticeUnlockStory;
        
        /// <summary>
        /// イベント練習が解放された一覧 
        /// </summary>
        [JsonProperty("event_unlock_practices")]
        public List<PracticeLargeData> eventUnlockPractices;
        /// <summary>
        /// 過剰分Giftアイテム
        /// </summary>
        [JsonProperty("overflow_user_gifts")]
        public List<UserGiftLargeData> overflowUserGifts;
        
        /// <summary>
        /// 練習終了時のボイス  
        /// </summary>
        [JsonProperty("story")]
        public StoryData story;
        
        /// <summary>
        /// クエスト選手をフレンドに追加できるかどうか
        /// </summary>
        [JsonProperty("can_request_friend"), JsonConverter(typeof(BoolConverter))]
        public bool canRequestFriend;
    }
}
