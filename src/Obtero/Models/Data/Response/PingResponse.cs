using System;
using Newtonsoft.Json;

namespace Obtero.Models.Data.Response
{
    /// <summary>
    ///  PingResponse 
    /// </summary>
    [Serializable]
    public class PingResponse : AbstractEntity
    {
        /// <summary>
        /// ping ID
        /// </summary>
        [JsonProperty("tick")]
        public int tick;
    }
}
