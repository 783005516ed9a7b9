/*
 * Holds the consumed user item and a card result typed as object.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorConsumeItemResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_item")]
        public UserItemLargeData userItem;

        /// <summary>
        /// Typed as object, so Newtonsoft leaves it as a JSON token or primitive value, and callers
        /// must convert it themselves.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("card_result")]
        public object cardResult;
    }
}
