/*
 * Returns the wished positions and the suspension time after a submit, without the bench wish data
 * that the list response has.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Obtero.Models.Const;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PositionWishSubmitResponse : AbstractEntity
    {
        [JsonProperty("positions")]
        public List<WishPosition> positions;
        [JsonProperty("suspend_at"), JsonConverter(typeof(DateTimeConverter))]
        public DateTime? suspendAt;
    }
}
