using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Grants a report to a user, group or role under a security setting; every link is nullable,
    /// so any may be absent.
    /// </summary>
    public class ReportPermission
    {
        #region-Public Properties

        /// <summary>
        /// Report Permission ID
        /// </summary>
        [Key]
        public int ReportPermissionID { get; set; }

        /// <summary>
        /// SetReportID refered To ReportID mention in Report Table 
        /// </summary>
        public int? ReportID { get; set; }

        /// <summary>
        /// SetUserID refered To userId mention in User Table 
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// SecuritySettingID
        /// </summary>
        public int? SecuritySettingID { get; set; }

        /// <summary>
        /// GroupID
        /// </summary>
        public int? GroupID { get; set; }

        /// <summary>
        /// RoleID
        /// </summary>
        public int? RoleID { get; set; }

        /// <summary>
        /// Created Date
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// Updated Date
        /// </summary>
        public DateTime? UpdatedAt { get; set; }

        /// <summary>
        /// Updated By User
        /// </summary>
        public int? UpdatedUser { get; set; }

        /// <summary>
        /// Created User
        /// </summary>
        public int? CreatedUser { get; set; }
        #endregion
    }
}
