/*
 * Webservice reply to a login: a nullable UserID, an email address, message strings, an IP
 * address, an error type and a creation date.
 */
using System;
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class ResponseLoginModel
    {
        [DataMember]
        public Nullable<int> UserID { get; set; }
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string CustomMessage { get; set; }
        [DataMember]
        public string SystemMessage { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string IpAddress { get; set; }
        [DataMember]
        public string ErrorType { get; set; }
        /// <summary>
        /// CreatedDate is a non-nullable DateTime, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }
    }

}
