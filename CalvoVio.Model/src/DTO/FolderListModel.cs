/*
 * A folder row for listing, with an optional parent ID and the IDs and names of the creator and
 * the last editor.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FolderListModel
    {
        public int FolderID { get; set; }
        public string FolderName { get; set; }
        public int? ParentFolderID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public string CreatedUserName { get; set; }
        public string UpdatedUserName { get; set; }
    }
}
