/*
 * Carries sent mails with sequence numbers. It is shaped like MailListResponse but has no category
 * type info list.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MailSentListResponse : AbstractEntity
    {
        /// <summary>
        /// Backing ints for the virtual sequence properties. Both stay 0 when their keys are
        /// absent.
        /// </summary>
        private int _lastSeqNumber;
        private int _firstSeqNumber;

        [Newtonsoft.Json.JsonProperty("user_mails")]
        public System.Collections.Generic.List<UserMailMinimumData> userMails;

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
