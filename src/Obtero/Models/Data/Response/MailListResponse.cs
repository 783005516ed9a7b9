/*
 * Carries a mail list reply: mails in minimum form, category type info, and two sequence numbers.
 * The sequence numbers are virtual properties over private int fields, and Newtonsoft sets them
 * through their setters.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MailListResponse : AbstractEntity
    {
        /// <summary>
        /// Plain ints, so an absent key leaves 0. A 0 sent by the server cannot be told apart from
        /// a missing value.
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
