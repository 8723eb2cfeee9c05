/*
 * Report data with its permission id and security key, keyed by ReportID. ReportURL is kept as a
 * plain string.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetReportPermission
    {
        [Key]
        public int ReportID { get; set; }
        public string ReportName { get; set; }
        public string ReportURL { get; set; }
        public int SecurityKeyID { get; set; }
        /// <summary>
        /// isActive is a required bool, while every flag below it is nullable, so null and false
        /// can differ.
        /// </summary>
        public bool isActive { get; set; }
        public int ReportPermissionId { get; set; }
        public bool? IsShowInLeadDetails { get; set; }
        public bool? ExportReport { get; set; }
        public bool? ExportVersion { get; set; }
        public bool? IsShowInQuoteDetails { get; set; }
        public bool? LeadDefaultReport { get; set; }
        public bool? SalesDefaultReport { get; set; }
        public bool? IsScheduling { get; set; }
        public bool? IsShowInPolicyDetails { get; set; }
        public bool? IsPolicyExportReport { get; set; }
    }
}
