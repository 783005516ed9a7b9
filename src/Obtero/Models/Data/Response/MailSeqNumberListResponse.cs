/*
 * Holds the list of mail sequence number entries. The list stays null if the key is absent.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MailSeqNumberListResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("seq_number_info_list")]
        public System.Collections.Generic.List<UserMailSeqNumberData> seqNumberInfoList;
    }
}
