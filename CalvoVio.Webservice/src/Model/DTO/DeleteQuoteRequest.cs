/*
 * Request that names the quote to delete by its external reference, in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class DeleteQuoteRequest
    {
        [DataMember]
        public string ExternalReference { get; set; }
    }
}
