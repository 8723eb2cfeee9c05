/*
 * Groups portal-wide settings: storage paths for files and logo, user wizard switches, group, role
 * and dimension selections, mentor and status settings, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class SynergyPortalSettingModel
    {
        public int SynergyPortalSettingID { get; set; }
        public string UNCPath { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string LogoUNCPath { get; set; }
        public string LogoPath { get; set; }
        /// <summary>
        /// Nullable, so each wizard switch has three states: true, false and not set.
        /// </summary>
        public Nullable<bool> AllowUserWizardGroup { get; set; }
        public Nullable<bool> AllowUserWizardRole { get; set; }
        public Nullable<bool> AllowUserWizardDimension { get; set; }
        /// <summary>
        /// This and the other ID properties below are held as single strings, not as collections.
        /// </summary>
        public string GroupIDs { get; set; }
        public string RoleIDs { get; set; }
        public string DimensionCopyIDs { get; set; }
        public string DimensionIDs { get; set; }
        public Nullable<int> MentorRoles { get; set; }
        public string MentorDimensions { get; set; }
        public Nullable<int> StatusId { get; set; }
        public Nullable<int> DateValidTill { get; set; }
        public string MentorRoleName { get; set; }
        public Nullable<int> ExpertStatusId { get; set; }
    }
}
