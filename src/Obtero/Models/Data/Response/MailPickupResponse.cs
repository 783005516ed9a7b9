/*
 * Carries a mail pickup reply with the same keys, types and property layout as MailListResponse:
 * minimum-form mails, category type info, and two sequence numbers as virtual properties.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MailPickupResponse : AbstractEntity
    {
        /// <summary>
        /// Both default to 0 when their keys are absent. A JSON null fails conversion to int.
        /// </summary>
        private int _lastSeqNumber;
        private int _firstSeqNumber;

        [Newtonsoft.Json.JsonProperty("user_mails")]
        public System.Collections.Generic.List<UserMailMinimumData> userMails;

        [Newtonsoft.Json.JsonProperty("category_type_info_list")]
        public System.Collections.Generic.List<MailCategoryTypeInfoData> categoryTypeInfoList;

        [Newtonsoft.Json.JsonProperty("last_seq_number")]
        virtual public int lastSeqNumber
        {
            get { return _lastSeqNumber; }
            set { _lastSeqNumber = value; }
        }

        [Newtonsoft.Json.JsonProperty("first_seq_number")]
        virtual public int firstSeqNumber
        {
            get { return _firstSeqNumber; }
            set { _firstSeqNumber = value; }
        }
    }
}
