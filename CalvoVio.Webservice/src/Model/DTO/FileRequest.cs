/*
 * Data contract for a file sent to the service, tied to a record by a key field and value, with
 * its content as a string in FileData. Omitting any member marked IsRequired makes deserialization
 * fail.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ServiceModel;

namespace CalvoVio.Webservice.Model.DTO
{
    [DataContract(Namespace = "")]
    public class FileRequest
    {
        [DataMember(IsRequired = true)]
        public string KeyField { get; set; }

        [DataMember(IsRequired = true)]
        public string KeyValue { get; set; }

        [DataMember]
        public string ExportFilePath { get; set; }

        [DataMember(IsRequired = true)]
        public string FileType { get; set; }

        [DataMember(IsRequired = true)]
        public string FileData { get; set; }

        [DataMember(IsRequired = true)]
        public int AttachmentTypeID { get; set; }

        [DataMember]
        public string DocumentName { get; set; }

        /// <summary>
        /// CreatedUser is a non-nullable int, so if it is omitted it arrives as 0. CreatedAt is
        /// free text.
        /// </summary>
        [DataMember]
        public int CreatedUser { get; set; }

        [DataMember]
        public string CreatedAt { get; set; }
    }
}
