/*
 * Has the same fields as the stamina recovery response, with its attributes written by full
 * namespace instead of a using directive.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PlayerStaminaInfoResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("player")]
        public PlayerNormalData player;
        [Newtonsoft.Json.JsonProperty("remain_stamina_recovery_count")]
        public int remainStaminaRecoveryCount; 
    }
}
