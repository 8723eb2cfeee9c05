/*
 * Request data contract for one file: the key field and value it belongs to, an export path, the
 * attachment and file types, the file data as a string, a name and the creator.
 */
using System.Runtime.Serialization;

namespace CalvoVio.Model.DTO
{
    [DataContract]
    public class RequestFileModel: BaseRequestWebserviceModel
    {
        [DataMember]
        public string KeyField { get; set; }

        [DataMember]
        public string KeyValue { get; set; }

        [DataMember]
        public string ExportFilePath { get; set; }

        [DataMember]
        public int AttachmentTypeID { get; set; }

        [DataMember]
        public string FileType { get; set; }

        [DataMember]
        public string FileData { get; set; }

        [DataMember]
        public string DocumentName { get; set; }

        /// <summary>
        /// A plain int, so it reads as 0 when missing.
        /// </summary>
        [DataMember]
        public int CreatedUser { get; set; }

        /// <summary>
        /// A string here, so no date parsing happens in this class.
        /// </summary>
        [DataMember]
        public string CreatedAt { get; set; }
    }
}
