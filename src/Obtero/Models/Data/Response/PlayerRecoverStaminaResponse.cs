/*
 * Returns the updated player and the number of stamina recoveries left; that count is 0 when the
 * JSON omits it.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PlayerRecoverStaminaResponse : AbstractEntity
    {
        [JsonProperty("player")]
        public PlayerNormalData player;
        [JsonProperty("remain_stamina_recovery_count")]
        public int remainStaminaRecoveryCount;    
    }
}
