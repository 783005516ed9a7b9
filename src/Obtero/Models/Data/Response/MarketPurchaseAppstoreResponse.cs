/*
 * Holds a purchase reply: gold as an int, a nullable market item id, and an overflow message
 * string that is null when not sent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MarketPurchaseAppstoreResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("gold")]
        public int gold;

        [Newtonsoft.Json.JsonProperty("market_item_id")]
        public System.Nullable<int> marketItemId;

        [Newtonsoft.Json.JsonProperty("overflow_message")]
        public string overflowMessage;
    }
}
