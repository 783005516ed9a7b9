/*
 * Holds the user item and the chance count after a chance ball refill. The count reads as 0 when
 * its key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MeteorRefillChanceBallResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_item")]
        public UserItemLargeData userItem;

        [Newtonsoft.Json.JsonProperty("chance_count")]
        public int chanceCount;
    }
}
