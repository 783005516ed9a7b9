/*
 * Holds a purchase reply with the same three keys and types as MarketPurchaseAppstoreResponse. The
 * market item id is null when missing.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MarketPurchaseGoogleplayResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("gold")]
        public int gold;

        [Newtonsoft.Json.JsonProperty("market_item_id")]
        public System.Nullable<int> marketItemId;

        [Newtonsoft.Json.JsonProperty("overflow_message")]
        public string overflowMessage;
    }
}
