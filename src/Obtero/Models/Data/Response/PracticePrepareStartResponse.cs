using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Models.Const;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習開始準備Response
    /// </summary>
    [Serializable]
    public class PracticePrepareStartResponse : AbstractEntity
    { 
        /// <summary>
        /// キャップ能力値 
        /// </summary>
        [JsonProperty("cap_ability")]
        public int? capAbility;
        /// <summary>
        /// キャップ能力値ストーリー 
        /// </summary>
        [JsonProperty("cap_ability_story")]
        public StoryData capAbilityStory;
        /// <summary>
        /// 能力合計値-最大ボーナスストーリー 
        /// </summary>
        [JsonProperty("max_total_ability_stories")]
        public List<StoryData> maxTotalAbilityStories;
        /// <summary>
        /// 100%能力値到達ボーナスストーリー
        /// </summary>
        [JsonProperty("upper_ability_stories")]
        public List<StoryData> upperAbilityStories;
        /// <summary>
        /// 練習ID
        /// </summary>
        [JsonProperty("practice_id")]
        public int practiceId;
        /// <summary>
        /// 練習トークン 
        /// </summary>
        [JsonProperty("practice_token")]
        public string practiceToken;
        /// <summary>
        /// 座標情報 
        /// </summary>
        [JsonProperty("squares")]
        public List<SquareData> squares;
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
        /// 成功時のボイス  
        /// </summary>
        [JsonProperty("complete_story")]
        public StoryData completeStory;
        /// <summary>
        /// 終了期限 
        /// </summary>
        [JsonProperty("expired_at"), JsonConverter(typeof(DateTimeConverter))]
        public DateTime expiredAt;
        /// <summary>
        /// 最大仲良し度
        /// </summary>
        [JsonProperty("max_player_friendship")]
        public int maxPlayerFriendship;
        /// <summary>
        /// 練習獲得設備経験値 
        /// </summary>
        [JsonProperty("facility_experience_point")]
        public int facilityExperiencePoint;
        /// <summary>
        /// シーズンチュートリアル練習情報
        /// </summary>
        [JsonProperty("tutorial_story_info")]
        public TutorialPracticeStoryInfoData tutorialStoryInfo;
        /// <summary>
        /// ペア練習成功時のボイス
        /// </summary>
        [JsonProperty("pair_training_practice_complete_story")]
        public StoryData pairTrainingPracticeCompleteStory;
        /// <summary>
        /// ゲームアイテム経験値加算無効化ボイス 
        /// </summary>
        [JsonProperty("game_item_experience_point_disabled_story")]
        public StoryData gameItemExperiencePointDisabledStory;
        /// <summary>
        /// ゲームアイテム経験値加算有効化ボイス 
        /// </summary>
        [JsonProperty("game_item_experience_point_completed_story")]
        public StoryData gameItemExperiencePointCompletedStory;
        
        /// <summary>
        /// 文化祭バンド情報 
        /// </summary>
        [JsonProperty("team_band")]
        public TeamBandDetailData teamBand;
        /// <summary>
        /// 文化祭タンバリン情報 
        /// </summary>
        [JsonProperty("team_event_cheers")]
        public List<TeamEventCheerDetailData> teamEventCheers;
        /// <summary>
        /// 練習レイド情報 
        /// </summary>
        [JsonProperty("practice_raid_info")]
        public PracticeRaidInfoResponse practiceRaidInfo;
        /// <summary>
        /// 練習ダービー情報
        /// </summary>
        [JsonProperty("practice_derby_info")]
        public PracticeStartDerbyInfoResponse practiceDerbyInfo;
    }
}
