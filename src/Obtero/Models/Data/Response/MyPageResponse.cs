using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// マイページレスポンス 
    /// </summary>
    [Serializable]
    public class MyPageResponse : AbstractEntity
    { 
        /// <summary>
        /// チーム員プロフィールセクションで表示する能力ランキングに関する情報
        /// </summary>
        [JsonProperty("team_member_ranking")]
        public TeamMemberRankingLargeData teamMemberRanking;
        
        /// <summary>
        /// マイページで表示する シーズン情報 
        /// </summary>
        [JsonProperty("current_season")]
        public SeasonLargeData currentSeason;
        
        /// <summary>
        /// フッターに表示される情報 
        /// </summary>
        [JsonProperty("footer_info")]
        public FooterInfoResponse footerInfo;
        /// <summary>
        /// 主に即時性が必要な情報
        /// </summary>
        [JsonProperty("game")]
        public GameMinimumData game;
        /// <summary>
        /// ボーナス 
        /// </summary>
        [JsonProperty("bonuses")]
        public List<BonusData> bonuses;
        
        /// <summary>
        /// ユーザのチーム情報 
        /// </summary>
        [JsonProperty("team")]
        public TeamLargeData team;
        
        /// <summary>
        /// スケジュールされているローカルプッシュ情報
        /// </summary>
        [JsonProperty("local_push_schedule")]
        public List<LocalPushScheduleLargeData> localPushSchedule;
        
        /// <summary>
        /// Web HOME で refresh する間隔
        /// </summary>
        [JsonProperty("refresh_time")]
        public int? refreshTime;
        
        /// <summary>
        /// ユーザが、未読のチームタイムラインを持っているかどうか
        /// </summary>
        [JsonProperty("is_unread_team_timeline")]
        [JsonConverter(typeof(BoolConverter))]
        public bool isUnreadTeamTimeline;
        
        /// <summary>
        /// 現在のコレクションウィッシュリストID 
        /// </summary>
        [JsonProperty("current_collection_wishlist_id")]
        public long? currentCollectionWishlistID;
        /// <summary>
        /// 試合結果 
        /// </summary>
        [JsonProperty("game_result")]
        public CurrentGameResultData gameResult;
        /// <summary>
        /// 振り返り：ランキングふきだし 
        /// </summary>
        [JsonProperty("ranking_messages")]
        public List<string> rankingMessages;
        /// <summary>
        /// 振り返り：次のランキング 
        /// </summary>
        [JsonProperty("team_rank")]
        public long? teamRank;
        /// <summary>
        /// 振り返り：最新対戦カード 
        /// </summary>
        [JsonProperty("games")]
        public List<GameData> games;
        /// <summary>
        /// 甲子園エントリー済みのチーム情報 
        /// </summary>
        [JsonProperty("koshien_entry_team")]
        public KoshienEntryTeamLargeData koshienEntryTeam;
        /// <summary>
        /// 甲子園の注目試合 
        /// </summary>
        [JsonProperty("koshien_spot")]
        public KoshienSpotLargeData koshienSpot;
        /// <summary>
        /// チームイベント日別グループ情報
        /// </summary>
        [JsonProperty("team_event_daily_group")]
        public TeamEventDailyGroupLargeData teamEventDailyGroup;
        /// <summary>
        /// チームマルチレイド情報
        /// </summary>
        [JsonProperty("team_multi_raids")]
        public List<TeamMultiRaidLargeData> teamMultiRaids;
        /// <summary>
        /// インフォメーション
        /// </summary>
        [JsonProperty("information")]
        public Dictionary<string, string> information;
        
        /// <summary>
        /// 釣りイベントのユーザ情報
        /// </summary>
        [JsonProperty("user_fishing_raid")]
        public UserFishingRaidLargeData userFishingRaid;
        
        /// <summary>
        /// 連合軍の相手情報
        /// </summary>
        [JsonProperty("team_corps_raid_enemy")]
        public TeamCorpsRaidEnemyData teamCorpsRaidEnemy;

        /// <summary>
        /// 決闘情報
        /// </summary>
        [JsonProperty("duel_game_info")] 
        public DuelGameInfoData duelGameInfo;
        
        /// <summary>
        /// 流星群情報
        /// </summary>
        [JsonProperty("user_meteor_boss")]
        public UserMeteorBossData userMeteorBoss;

    }
}
