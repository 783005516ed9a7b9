/*
 * Carries the full player record returned after a player removal.
 */
using System;

using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PlayerRemoveResponse : AbstractEntity
    {
        [JsonProperty("player")]
        public PlayerLargeData player;
    }
}
