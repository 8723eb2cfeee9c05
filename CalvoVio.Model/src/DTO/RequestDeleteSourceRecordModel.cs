/*
 * Webservice request carrying one ResponseCode string on top of the inherited request members.
 */
namespace CalvoVio.Model.DTO
{
    public class RequestDeleteSourceRecordModel : BaseRequestWebserviceModel
    {
        [System.Runtime.Serialization.DataMember]
        public string ResponseCode { get; set; }
    }
}
