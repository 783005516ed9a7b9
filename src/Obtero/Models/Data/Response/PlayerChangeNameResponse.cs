/*
 * Carries the full player record the server returns after a name change.
 */
using System;

using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PlayerChangeNameResponse : AbstractEntity
    {
        [JsonProperty("player")]
        public PlayerLargeData player;
    }
}
