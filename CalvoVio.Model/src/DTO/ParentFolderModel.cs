/*
 * Folder tree node: ChildFolderModel nests the same type, so a folder holds its subfolders to any
 * depth, and PortalDocumentTreeModel lists its documents. Both lists start null until filled.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class ParentFolderModel
    {
        public int FolderID { get; set; }
        public string FolderName { get; set; }
        public int? ParentFolderID { get; set; }
        public List<ParentFolderModel> ChildFolderModel { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public string CreatedUserName { get; set; }
        public string UpdatedUserName { get; set; }
        public List<PortalDocumentTreeModel> PortalDocumentTreeModel { get; set; }
    }
}
