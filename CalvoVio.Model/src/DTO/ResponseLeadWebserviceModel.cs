/*
 * Webservice reply for a lead request, the same shape as the lead file reply but ending in LeadID.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Namespace = "" puts the contract's XML elements in the empty namespace instead of the
    /// default one derived from the CLR namespace, so clients see unqualified element names.
    /// </summary>
    [System.Runtime.Serialization.DataContract(Namespace = "")]
    public class ResponseLeadWebserviceModel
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
        public int LeadID { get; set; }
    }
}
