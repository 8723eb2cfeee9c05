/*
 * Holds portal-wide settings: UNC and logo paths, user-wizard switches, and mentor, status and
 * expert status values.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class SynergyPortalSetting : BaseModel<int?>
    {
        [Key]
        public int SynergyPortalSettingID { get; set; }
        public string UNCPath { get; set; }
        public string LogoUNCPath { get; set; }
        public string LogoPath { get; set; }
        public Nullable<bool> AllowUserWizardGroup { get; set; }
        public Nullable<bool> AllowUserWizardRole { get; set; }
        public Nullable<bool> AllowUserWizardDimension { get; set; }
        /// <summary>
        /// MentorRoles is a single nullable int, while MentorDimensions is a string, so the two are
        /// stored differently.
        /// </summary>
        public Nullable<int> MentorRoles { get; set; }
        public string MentorDimensions { get; set; }
        public Nullable<int> StatusId { get; set; }
        /// <summary>
        /// DateValidTill is a nullable int, not a date; this class defines no unit for it.
        /// </summary>
        public Nullable<int> DateValidTill { get; set; }
        public Nullable<int> ExpertStatusId { get; set; }
    }
}
