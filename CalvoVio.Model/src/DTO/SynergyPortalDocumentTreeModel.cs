/*
 * Carries one document row together with its category, audit fields, tags and paging data as plain
 * get/set properties with no logic, so every value is whatever the caller assigns.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class SynergyPortalDocumentTreeModel
    {
        public int SynergyPortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public int DocumentCategoryID { get; set; }
        public string CategoryName { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// Nullable unlike IsActive, so null here is a third state distinct from false.
        /// </summary>
        public bool? IsDeleted { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }

        public string Description { get; set; }
        public string DocumentTagIDs { get; set; }
        public int? UserID { get; set; }
        public string Type { get; set; }
        public int DocumentPermissionID { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns a list; check for null
        /// before iterating.
        /// </summary>
        public List<TagModel> Taglist { get; set; }
        public long TotalCount { get; set; }
        public string ErrorMessage { get; set; }
        public int? SynergyPortalFolderID { get; set; }
        public string DocumentImageData { get; set; }
        public string VimeoId { get; set; }
        public string UpdatedUserName { get; set; }
        public string CreatedUserName { get; set; }
    }



}
