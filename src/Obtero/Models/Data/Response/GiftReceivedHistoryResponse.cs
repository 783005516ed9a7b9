/*
 * Wraps the gift history reply as one list read from user_gift_histories. The list is null when
 * the key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class GiftReceivedHistoryResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_gift_histories")]
        public System.Collections.Generic.List<UserGiftHistoryLargeData> userGiftHistories;
    }
}
