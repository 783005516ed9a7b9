/*
 * Gathers the area and practice lists in one deserialized object, together with their per-user and
 * per-player counterparts. It also carries optional data for several event kinds: team multi
 * raids, band, cheers, fishing, showdown, corps, meteor and duel. Every member is a public field
 * bound to a snake_case JSON key, and the class has no logic of its own. Reference-typed fields
 * stay null when the server omits their key, so check them before use. teamMultiRaidComboRatio is
 * nullable, so a missing ratio reads as null, not 0.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// 練習一覧Response 
    /// </summary>
    [Serializable]
    public class PracticeListResponse : AbstractEntity
    { 
        
        /// <summary>
        /// エリアの一覧
        /// </summary>
        [JsonProperty("areas")]
        public List<AreaLargeData> areas;
        /// <summary>
        /// ユーザエリアの一覧
        /// </summary>
        [JsonProperty("user_areas")]
        public List<UserAreaLargeData> userAreas;
        /// <summary>
        ///  選手エリアの一覧
        /// </summary>
        [JsonProperty("player_areas")]
        public List<PlayerAreaLargeData> playerAreas;
        /// <summary>
        /// 練習の一覧
        /// </summary>
        [JsonProperty("practices")]
        public List<PracticeLargeData> practices;
        /// <summary>
        /// ユーザ練習の一覧 
        /// </summary>
        [JsonProperty("user_practices")]
        public List<UserPracticeLargeData> userPractices;
        /// <summary>
        /// 選手練習の一覧 
        /// </summary>
        [JsonProperty("player_practices")]
        public List<PlayerPracticeLargeData> playerPractices;
        /// <summary>
        /// Sits beside teamMultiRaidAttackedPlayers and teamMultiRaidComboRatio, the other raid
        /// fields. It uses the same "team_multi_raids" key and element type as the my page
        /// response, so both expect the same list shape from the server.
        /// </summary>
        [JsonProperty("team_multi_raids")]
        public List<TeamMultiRaidLargeData> teamMultiRaids;
        /// <summary>
        /// チームマルチレイド選手ID一覧
        /// </summary>
        [JsonProperty("team_multi_raid_attacked_players")]
        public List<TeamMultiRaidAttackedPlayerData> teamMultiRaidAttackedPlayers;
        /// <summary>
        /// チームマルチレイドの連動率
        /// </summary>
        [JsonProperty("team_multi_raid_combo_ratio")]
        public float? teamMultiRaidComboRatio;
        /// <summary>
        /// 文化祭バンド情報 
        /// </summary>
        [JsonProperty("team_band")]
        public TeamBandDetailData teamBand;
        /// <summary>
        /// イベント練習解放ロック説明 
        /// </summary>
        [JsonProperty("event_practice_unlock_explanations")]
        public List<EventPracticeUnlockExplanationLargeData> eventPracticeUnlockExplanations;
        /// <summary>
        /// 文化祭タンバリン情報 
        /// </summary>
        [JsonProperty("team_event_cheers")]
        public List<TeamEventCheerDetailData> teamEventCheers;
        /// <summary>
        /// 釣り練習情報
        /// </summary>
        [JsonProperty("fishing_practice")]
        public FishingPracticeData fishingPractice;
        /// <summary>
        /// 対決練習情報
        /// </summary>
        [JsonProperty("showdown_practice")]
        public ShowdownPracticeData showdownPractice;
        
        /// <summary>
        /// 連合軍練習情報
        /// </summary>
        [JsonProperty("corps_practice")]
        public CorpsPracticeData corpsPractice;
        
        /// <summary>
        /// 流星群練習情報
        /// </summary>
        [JsonProperty("meteor_practice")]
        public MeteorPracticeData meteorPractice;
        /// <summary>
        /// 選手ID一覧(ソート済み)
        /// </summary>
        [JsonProperty("sorted_player_ids")]
        public List<long> sortedPlayerIds;
        
        /// <summary>
        /// 決闘情報
        /// </summary>
        [JsonProperty("duel_practice")]
        public DuelPracticeInfoData duelPractice;

    }
}
