/*
 * Carries the meteor enter reply: initial constants, stage background id, event points, fever
 * point, ball, bricks, user ranking, boss state and a token. Most values are public fields. The
 * friend count, team event cheers and team fever point are virtual properties over private fields,
 * with the same keys and types as in MeteorUpdateInfoResponse, and both classes implement
 * MeteorUpdateInfoDataEntity.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorEnterResponse : AbstractEntity, MeteorUpdateInfoDataEntity
    {
        private int _friendNum;
        private System.Collections.Generic.List<TeamEventCheerDetailData> _teamEventCheers;
        private TeamEventFeverPointDetailData _teamEventFeverPoint;

        [Newtonsoft.Json.JsonProperty("meteor_initial_consts")]
        public MeteorInitialConsts meteorInitialConsts;

        /// <summary>
        /// Plain int, so an absent key reads as 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("stage_background_id")]
        public int stageBackgroundId;

        [Newtonsoft.Json.JsonProperty("user_event_points")]
        public System.Collections.Generic.List<UserEventPointLargeData> userEventPoints;

        [Newtonsoft.Json.JsonProperty("user_event_fever_point")]
        public UserEventFeverPointDetailData userEventFeverPoint;

        [Newtonsoft.Json.JsonProperty("user_meteor_ball")]
        public UserMeteorBallLargeData userMeteorBall;

        [Newtonsoft.Json.JsonProperty("meteor_bricks")]
        public System.Collections.Generic.List<MeteorBrickData> meteorBricks;

        [Newtonsoft.Json.JsonProperty("event_user_ranking")]
        public EventUserRankingLargeData eventUserRanking;

        [Newtonsoft.Json.JsonProperty("user_meteor_boss")]
        public UserMeteorBossData userMeteorBoss;

        /// <summary>
        /// Same key as in MeteorBossLotResponse. It is null when not sent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("meteor_token")]
        public string meteorToken;

        /// <summary>
        /// Newtonsoft sets these three properties through their setters. A subclass that overrides
        /// one of them changes where that value is stored.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("friend_num")]
        virtual public int friendNum
        {
            get { return _friendNum; }
            set { _friendNum = value; }
        }

        [Newtonsoft.Json.JsonProperty("team_event_cheers")]
        virtual public System.Collections.Generic.List<TeamEventCheerDetailData> teamEventCheers
        {
            get { return _teamEventCheers; }
            set { _teamEventCheers = value; }
        }

        [Newtonsoft.Json.JsonProperty("team_event_fever_point")]
        virtual public TeamEventFeverPointDetailData teamEventFeverPoint
        {
            get { return _teamEventFeverPoint; }
            set { _teamEventFeverPoint = value; }
        }
    }
}
