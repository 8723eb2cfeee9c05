/*
 * Request that names the lead to delete by its external reference, in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class DeleteLeadRequest
    {
        [DataMember]
        public string ExternalReference { get; set; }
    }
}
