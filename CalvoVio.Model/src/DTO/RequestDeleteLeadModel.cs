/*
 * Webservice request naming the lead to delete by its ExternalReference string, on top of the
 * inherited request members.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestDeleteLeadModel : BaseRequestWebserviceModel
    {
        [DataMember]
        public string ExternalReference { get; set; }
    }
}
