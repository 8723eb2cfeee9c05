/*
 * Describes a portal folder with its ID, name, flags, audit fields and path, an optional parent ID
 * and name, and a flat list of lighter entries holding only ID, name and path.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class SynergyPortalFolderModel
    {
        public int SynergyPortalFolderID { get; set; }
        public string FolderName { get; set; }
        /// <summary>
        /// Nullable, so a folder can have no parent ID set.
        /// </summary>
        public int? ParentFolderID { get; set; }
        public string ParentFolderName { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsActive { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string FolderPath { get; set; }

        /// <summary>
        /// No initializer, so the list stays null until a caller assigns it.
        /// </summary>
        public List<SynergyPortalFolderList> FolderdataList { get; set; }

    }

    public class SynergyPortalFolderList
    {
        public int SynergyPortalFolderID { get; set; }
        public string FolderName { get; set; }
        public string FolderPath { get; set; }
    }

}
