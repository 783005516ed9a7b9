/*
 * Reads the invited count. An absent key leaves 0, and a JSON null fails conversion to int.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class InvitedInfoResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("invited_count")]
        public int invitedCount;
    }
}
