/*
 * Describes a stored document by name, category ID, path, file name and description. It also
 * carries an optional SynergyPortalFolderID and derives from BaseModel<int?>.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class SynergyPortalDocument : BaseModel<int?>
    {
        [Key]
        public int SynergyPortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public int DocumentCategoryID { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// IsActive is a plain bool, but IsDeleted is nullable, so deletion can be true, false or
        /// unset.
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
        public string Description { get; set; }
        public Nullable<int> SynergyPortalFolderID { get; set; }
    }
}
