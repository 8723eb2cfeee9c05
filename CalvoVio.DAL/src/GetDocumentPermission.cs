/*
 * Portal document data with category, permission and user fields, keyed by
 * SynergyPortalDocumentID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetDocumentPermission
    {
        [Key]
        public int SynergyPortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public string DocumentPath { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public bool IsActive { get; set; }
        public int DocumentCategoryID { get; set; }
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// UserID is nullable, so a row may have no user.
        /// </summary>
        public int? UserID { get; set; }
        public string DisplayName { get; set; }
        public int DocumentPermissionID { get; set; }
        public string CategoryName { get; set; }
        /// <summary>
        /// SynergyPortalFolderID is nullable, while DocumentCategoryID and DocumentPermissionID are
        /// required ints.
        /// </summary>
        public int? SynergyPortalFolderID { get; set; }
    }
}
