/*
 * Serializes only a response code, as XML with no namespace.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract(Namespace = "")]
    public class SourceRecordResponseCode
    {
        [DataMember]
        public string ResponseCode { get; set; }
    }
}
