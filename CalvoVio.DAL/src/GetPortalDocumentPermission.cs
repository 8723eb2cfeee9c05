/*
 * Portal document entity on BaseModel<Int32?>, keyed by PortalDocumentID, with a permission id and
 * creator and updater names.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetPortalDocumentPermission : BaseModel<Int32?>
    {
        [Key]
        public int PortalDocumentID { get; set; }

        public string DocumentName { get; set; }

        public Boolean IsActive { get; set; }

        public string DocumentPath { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// FolderID is required, so it is 0 when unset.
        /// </summary>
        public int FolderID { get; set; }

        public Boolean? IsDeleted { get; set; }

        public int PortalDocumentPermissionID { get; set; }

        public string UpdatedUserName { get; set; }

        public string CreatedUserName { get; set; }

        /// <summary>
        /// ValidUntil is nullable, so a document may have no date here.
        /// </summary>
        public DateTime? ValidUntil { get; set; }
    }
}
