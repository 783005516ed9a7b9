/*
 * Holds interleague showcase histories as GameData entries, plus a start date.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class InterleagueShowcaseHistoryResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("showcase_histories")]
        public System.Collections.Generic.List<GameData> showcaseHistories;

        /// <summary>
        /// Converted by DateTimeConverter. As a plain field, it keeps default(DateTime) when the
        /// key is absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("start_date")]
        [Newtonsoft.Json.JsonConverter(typeof(DateTimeConverter))]
        public DateTime startDate;
    }
}
