/*
 * Carries the session string from the login reply. It is null if the key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class LoginResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("session")]
        public string session;
    }
}
