/*
 * Describes a portal folder for listing: its name, an optional parent folder, active and deletion
 * flags, and the names of the users who created and last updated it.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class SynergyPortalFolderListModel
    {
        public int SynergyPortalFolderID { get; set; }
        public string FolderName { get; set; }
        /// <summary>
        /// A null ParentFolderID leaves the folder without a parent.
        /// </summary>
        public int? ParentFolderID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string UpdatedUserName { get; set; }
        public string CreatedUserName { get; set; }
    }
}
