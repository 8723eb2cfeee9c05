/*
 * Carries a file tied to a lead: the lead's ID and external reference, the file content as a
 * string, and its type, document name, attachment type and an export path. All members are
 * optional.
 */
namespace CalvoVio.Webservice.Model.DTO
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "")]
    public class LeadFileRequest
    {
        /// <summary>
        /// Because LeadID is a non-nullable int, an omitted value deserializes as 0 and cannot be
        /// told apart from an explicit 0.
        /// </summary>
        [DataMember()]
        public int LeadID { get; set; }

        [DataMember()]
        public string ExternalReference { get; set; }
               
        [DataMember()]
        public string ExportFilePath { get; set; }
        
        [DataMember()]
        public string FileType { get; set; }

        [DataMember()]
        public string FileData { get; set; }

        [DataMember()]
        public string DocumentName { get; set; }

        [DataMember()]
        public string AttachmentType { get; set; }
    }
}
