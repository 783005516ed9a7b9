/*
 * Wraps one sent mail in its large form, read from the user_mail key.
 */
using System;

namespace Obtero.Models.Data.Response
{
    [Serializable]
    public class MailSentDetailResponse : AbstractEntity
    {
        [Newtonsoft.Json.JsonProperty("user_mail")]
        public UserMailLargeData userMail;
    }
}
