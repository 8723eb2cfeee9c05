/*
 * Holds one report's settings alongside SecurityKeyName and RelationName, two text fields that the
 * Report entity does not have, so one object can show a report with the names that go with its
 * SecurityKeyID and RelationID. Unlike Report, it does not derive from BaseModel and declares its
 * own audit fields.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class ReportwithSecurityName
    {
        #region-Public Properties

        /// <summary>
        /// Report ID
        /// </summary>
        [Key]
        public int ReportID { get; set; }

        /// <summary>
        /// Report Name
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// Report URL
        /// </summary>
        public string ReportURL { get; set; }

        /// <summary>
        /// Report is active or not
        /// </summary>
        public bool isActive { get; set; }

        /// <summary>
        /// Key ID
        /// </summary>
        public int SecurityKeyID { get; set; }

        /// <summary>
        /// Key Name
        /// </summary>
        public string SecurityKeyName { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }

        /// <summary>
        /// The export and display flags below are bool?, so each has three states. Null is distinct
        /// from false, and callers must choose how to treat it.
        /// </summary>
        public bool? ExportReport { get; set; }

        public bool? ExportVersion { get; set; }

        public int? RelationID { get; set; }

        public bool? IsShowInLeadDetails { get; set; }

        public bool? IsShowInQuoteDetails { get; set; }

        public string RelationName { get; set; }

        public bool? LeadDefaultReport { get; set; }

        public bool? SalesDefaultReport { get; set; }

        public bool? IsScheduling { get; set; }

        public bool? DirectExport { get; set; }

        public int? ExportFileType { get; set; }

        public bool? IsShowInPolicyDetails { get; set; }

        public bool? IsPolicyExportReport { get; set; }
        #endregion
    }
}
