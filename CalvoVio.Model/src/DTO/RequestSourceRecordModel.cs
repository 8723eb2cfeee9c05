/*
 * Webservice request describing a source record: a response code, a change source, a web form ID,
 * input and output XML as strings, a status, and key field and key value strings.
 */
namespace CalvoVio.Model.DTO
{
    public class RequestSourceRecordModel : BaseRequestWebserviceModel
    {
        [System.Runtime.Serialization.DataMember]
        public string ResponseCode { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string ChangeSource { get; set; }
        /// <summary>
        /// WebFormID and Status are non-nullable ints, so they read as 0 when not assigned.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int WebFormID { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string InputXML { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string OutputXML { get; set; }
        [System.Runtime.Serialization.DataMember]
        public int Status { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string KeyFields { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string KeyValues { get; set; }
    }
}
