/*
 * Describes a folder by name and path, with a nullable ParentFolderID so a row may carry no
 * parent, and with separate deleted and active flags.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class SynergyPortalFolder : BaseModel<int?>
    {
        [Key]
        public int SynergyPortalFolderID { get; set; }
        public string FolderName { get; set; }
        public string FolderPath { get; set; }
        public Nullable<int> ParentFolderID { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsActive { get; set; }
    }
}
