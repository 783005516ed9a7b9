/*
 * Carries the normal-size player record returned after a syllable change.
 */
using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PlayerChangeSyllableResponse : AbstractEntity
    {
        [JsonProperty("player")]
        public PlayerNormalData player;
    }
}
