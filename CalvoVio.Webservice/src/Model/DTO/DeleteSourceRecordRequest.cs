/*
 * Request that identifies the source record to delete by its response code, in no XML namespace.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class DeleteSourceRecordRequest
    {
        [DataMember]
        public string ResponseCode { get; set; }
    }
}
