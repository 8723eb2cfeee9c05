/*
 * Models a folder tree in which each node holds its folder data, user names for the audit IDs,
 * child nodes of the same type and document tree entries.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class SynergyPortalParentFolderModel
    {
        public int SynergyPortalFolderID { get; set; }
        public string FolderName { get; set; }
        public int? ParentFolderID { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string UpdatedUserName { get; set; }
        public string CreatedUserName { get; set; }
        /// <summary>
        /// Nodes nest through this list to any depth, and the list stays null until assigned.
        /// </summary>
        public List<SynergyPortalParentFolderModel> ChildFolderModel { get; set; }
        public List<SynergyPortalDocumentTreeModel> SynergyPortalDocumentTreeModel { get; set; }
    }
}
