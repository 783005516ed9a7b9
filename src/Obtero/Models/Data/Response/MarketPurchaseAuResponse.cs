/*
 * Holds a purchase reply like the other purchase replies, but with a list of market item ids
 * instead of one nullable id. The list stays null if its key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MarketPurchaseAuResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("gold")]
        public int gold;

        [Newtonsoft.Json.JsonProperty("market_item_ids")]
        public System.Collections.Generic.List<int> marketItemIds;

        [Newtonsoft.Json.JsonProperty("overflow_message")]
        public string overflowMessage;
    }
}
