/*
 * Describes a portal document: its name, stored path and file name, type and group, folder,
 * validity date and permission link, with active and deletion flags.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PortalDocumentModel
    {
        public int PortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public int DocumentTypeID { get; set; }
        public int FolderID { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public bool? IsDeleted { get; set; }
        public string DocumentTypeName { get; set; }
        public int DocumentGroupID { get; set; }
        public DateTime? ValidUntil { get; set; }
        /// <summary>
        /// This is a text form of ValidUntil that the class does not derive.
        /// </summary>
        public string StringValidUntil { get; set; }
        public string ErrorMessage { get; set; }
        public int? PortalDocumentPermissionID { get; set; }
        /// <summary>
        /// TotalItems is nullable, so null is a separate state from a count of 0.
        /// </summary>
        public int? TotalItems { get; set; }
    }
}
