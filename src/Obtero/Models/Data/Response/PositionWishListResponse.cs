/*
 * Lists the wished positions together with a suspension time and bench wish data.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

using Obtero.Models.Const;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class PositionWishListResponse : AbstractEntity
    {
        [JsonProperty("positions")]
        public List<WishPosition> positions;
        /// <summary>
        /// Nullable, so it stays null when the key is absent; present values are read through
        /// DateTimeConverter.
        /// </summary>
        [JsonProperty("suspend_at"), JsonConverter(typeof(DateTimeConverter))]
        public DateTime? suspendAt;
        [JsonProperty("player_bench_wish")]
        public PlayerBenchWishData playerBenchWish;
    }
}
