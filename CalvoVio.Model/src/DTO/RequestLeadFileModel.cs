/*
 * Webservice request attaching a file to a lead, identified by LeadID and ExternalReference, with
 * the file given by name, type strings and a FileData string.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestLeadFileModel : BaseRequestWebserviceModel
    {
        [DataMember]
        public int LeadID { get; set; }

        [DataMember]
        public string ExternalReference { get; set; }

        [DataMember]
        public string ExportFilePath { get; set; }

        [DataMember]
        public string FileType { get; set; }

        [DataMember]
        public string FileData { get; set; }

        [DataMember]
        public string DocumentName { get; set; }

        [DataMember]
        public string AttachmentType { get; set; }

        /// <summary>
        /// LeadID and CreatedUser are non-nullable ints, so a missing value stays 0, while
        /// CreatedAt is text that is never parsed as a date here.
        /// </summary>
        [DataMember]
        public int CreatedUser { get; set; }

        [DataMember]
        public string CreatedAt { get; set; }
    }

}
