/*
 * Carries only the friend count, team event cheers and team event fever point. These are the same
 * three keys and property layout that MeteorEnterResponse declares.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorUpdateInfoResponse : AbstractEntity, MeteorUpdateInfoDataEntity
    {
        /// <summary>
        /// Private backing fields for the virtual properties below. Newtonsoft fills them through
        /// the setters, so overriding a property in a subclass redirects where the value lands.
        /// </summary>
        private int _friendNum;
        private System.Collections.Generic.List<TeamEventCheerDetailData> _teamEventCheers;
        private TeamEventFeverPointDetailData _teamEventFeverPoint;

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
