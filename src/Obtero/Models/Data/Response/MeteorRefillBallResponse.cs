/*
 * Holds the refilled ball, the current physical value and the time that value was updated.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorRefillBallResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_meteor_ball")]
        public UserMeteorBallLargeData userMeteorBall;

        [Newtonsoft.Json.JsonProperty("current_physical")]
        public int currentPhysical;

        /// <summary>
        /// Read via DateTimeConverter. It stays default(DateTime) if the key is missing.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("physical_updated_at")]
        [Newtonsoft.Json.JsonConverter(typeof(DateTimeConverter))]
        public DateTime physicalUpdatedAt;
    }
}
