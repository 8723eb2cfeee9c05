/*
 * A folder with its name, path, optional parent ID and parent name, active and deleted flags, and
 * audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FolderModel
    {
        public int FolderID { get; set; }
        public string FolderName { get; set; }
        public string FolderPath { get; set; }
        public bool IsActive { get; set; }
        public int? ParentFolderID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// IsActive and IsDeleted are both plain bools, so each defaults to false.
        /// </summary>
        public bool IsDeleted { get; set; }
        public string ParentFolderName { get; set; }
    }
}
