/*
 * A serializable reply to adding a quote version, carrying a quote version ID, an email address,
 * custom and system messages, an action name and an error type.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract(Namespace = "")]
    public class ResponseAddQuoteVersionWebserviceModel
    {
        [DataMember]
        public string EmailAddress { get; set; }
        [DataMember]
        public string CustomMessage { get; set; }
        [DataMember]
        public string SystemMessage { get; set; }
        [DataMember]
        public string ActionName { get; set; }
        [DataMember]
        public string ErrorType { get; set; }       
        /// <summary>
        /// QuoteVersionID is a plain int, so it serializes as 0 when it has not been set.
        /// </summary>
        [DataMember]
        public int QuoteVersionID { get; set; }       
    }
}
