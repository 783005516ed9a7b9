/*
 * Holds gold amounts from the market.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MarketGoldInformationResponse : AbstractEntity
    {
        /// <summary>
        /// Plain int, so an absent key gives 0, while free and paid stay null and can be told apart
        /// from 0.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("having_amount")]
        public int havingAmount;

        [Newtonsoft.Json.JsonProperty("free")]
        public System.Nullable<int> free;

        [Newtonsoft.Json.JsonProperty("paid")]
        public System.Nullable<int> paid;
    }
}
