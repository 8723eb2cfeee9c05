/*
 * Request body shared by AddSourceRecord and UpdateSourceRecord. It holds a response code, change
 * source, web form ID, status, key fields and values, and input and output XML. The XML travels as
 * escaped JSON strings and is not parsed during deserialization.
 */
namespace CalvoVio.Webservice.Model.DTO
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "")]
    public class SourceRecordDetailRequest
    {
        [DataMember()]
        public string ResponseCode { set; get; }

        [DataMember()]
        public string ChangeSource { set; get; }

        [DataMember()]
        public int? WebFormID { set; get; }

        [DataMember()]
        public string InputXML { set; get; }

        [DataMember()]
        public string OutputXML { set; get; }

        [DataMember()]
        public int? Status { set; get; }

        [DataMember()]
        public string KeyFields { set; get; }

        [DataMember()]
        public string KeyValues { set; get; }
    }
}
