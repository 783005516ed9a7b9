/*
 * Holds a meteor token string and the user meteor boss state from a boss lot reply.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorBossLotResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("meteor_token")]
        public string meteorToken;

        [Newtonsoft.Json.JsonProperty("user_meteor_boss")]
        public UserMeteorBossData userMeteorBoss;
    }
}
