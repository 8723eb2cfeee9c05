/*
 * Folder entity on BaseModel<Int32?>, keyed by FolderID, with separate IsDeleted and IsActive
 * flags.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Folder : BaseModel<Int32?>
    {
        [Key]
        public int FolderID { get; set; }
        public string FolderName { get; set; }
        public string FolderPath { get; set; }
        /// <summary>
        /// ParentFolderID is nullable, so a row may have no parent value.
        /// </summary>
        public int? ParentFolderID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsActive { get; set; }
    }
}
