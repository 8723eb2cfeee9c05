/*
 * Holds one synergy portal document row with its category, optional folder, file location,
 * description, active and deleted flags and the names of the users who created and last updated
 * it.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class GetViewAllSynergyPortalDocument : BaseModel<Nullable<int>>
    {
        [Key]
        public int SynergyPortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public int DocumentCategoryID { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so a row may have no folder ID while its category ID is always set.
        /// </summary>
        public Nullable<int> SynergyPortalFolderID { get; set; }
        public string UpdatedUserName { get; set; }
        public string CreatedUserName { get; set; }
    }
}
