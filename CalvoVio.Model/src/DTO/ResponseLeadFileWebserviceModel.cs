/*
 * Webservice reply for a lead file request: message strings, an action name, an error type and
 * LeadFileID, which is a non-nullable int and reads 0 when not set.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class ResponseLeadFileWebserviceModel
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
        [DataMember]
        public int LeadFileID { get; set; }
    }
}
