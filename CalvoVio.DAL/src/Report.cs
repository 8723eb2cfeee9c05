using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Report definition; SecurityKeyID ties it to a security key, and the nullable flags read null
    /// as unset.
    /// </summary>
    public class Report : BaseModel<int?>
    {
        #region-Public Properties

        /// <summary>
        /// Report ID
        /// </summary>
        [Key]
        public int ReportID { get; set; }

        /// <summary>
        /// Name of the report
        /// </summary>
        [Required]
        public string ReportName { get; set; }

        /// <summary>
        /// Report URL
        /// </summary>
        public string ReportURL { get; set; }

        /// <summary>
        /// Key ID
        /// </summary>
        public int SecurityKeyID { get; set; }

        /// <summary>
        /// Report is active or not
        /// </summary>
        public bool isActive { get; set; }

        /// <summary>
        /// Nullable flags below: null means not set, and callers must treat it as false or as a
        /// default themselves.
        /// </summary>
        public bool? IsShowInLeadDetails { get; set; }

        public bool? ExportReport { get; set; }

        public bool? ExportVersion { get; set; }

        public int? RelationID { get; set; }

        public bool? IsShowInQuoteDetails { get; set; }

        public bool? LeadDefaultReport { get; set; }

        public bool? SalesDefaultReport { get; set; }

        public bool? IsScheduling { get; set; }

        public bool? DirectExport { get; set; }

        /// <summary>
        /// Stored as a number only; this class gives no mapping of values to file types.
        /// </summary>
        public int? ExportFileType { get; set; }

        public bool? IsShowInPolicyDetails { get; set; } // new property to flag policy report link

        public bool? IsPolicyExportReport { get; set; }
        #endregion
    }
}
