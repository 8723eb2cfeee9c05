/*
 * Holds one portal document row with its folder, file location, active and deleted flags, validity
 * date and the names of the users who created and last updated it.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class GetViewAllPortalDocument : BaseModel<Nullable<int>>
    {
        [Key]
        public int PortalDocumentID { get; set; }
        public string DocumentName { get; set; }
        public bool IsActive { get; set; }
        public string DocumentPath { get; set; }
        public string FileName { get; set; }
        public int FolderID { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public string UpdatedUserName { get; set; }
        public string CreatedUserName { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no end date at all.
        /// </summary>
        public Nullable<System.DateTime> ValidUntil { get; set; }
    }
}
