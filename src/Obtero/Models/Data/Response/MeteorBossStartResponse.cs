/*
 * Holds the user's event fever point detail from a boss start reply.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorBossStartResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_event_fever_point")]
        public UserEventFeverPointDetailData userEventFeverPoint;
    }
}
