/*
 * Holds a portal document row with a Type string, folder and permission IDs, a validity date,
 * active and deletion flags, and the names of the users who created and last updated it.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PortalDocumentTreeModel
    {
        public int PortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public int FolderID { get; set; }
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// Here the permission ID is a plain int, so a missing value reads as 0, unlike the
        /// nullable ID in PortalDocumentModel.
        /// </summary>
        public int PortalDocumentPermissionID { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string UpdatedUserName { get; set; }
        public string CreatedUserName { get; set; }
        public string Type { get; set; }
        public DateTime? ValidUntil { get; set; }
    }
}
