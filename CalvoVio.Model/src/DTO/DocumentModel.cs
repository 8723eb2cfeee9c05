/*
 * A document in a group, with its path, file name, type, the security key it falls under, and
 * optional lead, policy and quote links.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class DocumentModel
    {
        public int DocumentGroupID { get; set; }
        public string DocumentName { get; set; }
        public int DocumentID { get; set; }
        public string DocumentPath { get; set; }
        public int SecurityKeyID { get; set; }
        public bool IsActive { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string FileName { get; set; }
        public int DocumentTypeID { get; set; }
        public string SecurityKeyName { get; set; }
        public string DocumentTypeName { get; set; }
        /// <summary>
        /// LeadID and QuoteID are plain ints that read as 0 when unset, while PolicyID is nullable
        /// and stays null.
        /// </summary>
        public int LeadID { get; set; }
        public int? PolicyID { get; set; }
        public int QuoteID { get; set; }
    }
}
