/*
 * Returns a registration flag and a token from the pre-signup call.
 */
using System;
using Newtonsoft.Json;
namespace Obtero.Models.Data.Response
{
    /// <summary>
    /// When their keys are missing, isRegistered stays false and token stays null.
    /// </summary>
    [Serializable]
    public class PreSignupResponse : AbstractEntity
    {
        /// <summary>
        /// 登録の有無（ ストアコードをお知らせするために利用する ）
        /// </summary>
        [JsonProperty("is_registered"), JsonConverter(typeof(BoolConverter))]
        public bool isRegistered;
        /// <summary>
        /// トークン
        /// </summary>
        [JsonProperty("token")]
        public string token;
    }
}
