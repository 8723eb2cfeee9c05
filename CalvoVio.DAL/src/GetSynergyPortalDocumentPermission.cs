/*
 * Portal document entity on BaseModel<Int32?>, keyed by SynergyPortalDocumentID, with category,
 * folder and permission ids and creator and updater names.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetSynergyPortalDocumentPermission : BaseModel<Int32?>
    {
        [Key]
        public int SynergyPortalDocumentID { get; set; }

        public string DocumentName { get; set; }

        public int DocumentCategoryID { get; set; }

        public Boolean IsActive { get; set; }

        public string DocumentPath { get; set; }

        public string FileName { get; set; }

        public Boolean? IsDeleted { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// SynergyPortalFolderID is nullable, while DocumentCategoryID and DocumentPermissionID are
        /// required ints that default to 0.
        /// </summary>
        public int? SynergyPortalFolderID { get; set; }

        public int DocumentPermissionID { get; set; }

        public string UpdatedUserName { get; set; }

        public string CreatedUserName { get; set; }
    }
}
