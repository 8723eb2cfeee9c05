/*
 * Report record with no behaviour: a name and URL, its SecurityKeyID and key name, audit stamps,
 * an optional relation link, and nullable flags for where and how the report is shown or exported.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ReportModel
    {
        public int ReportID { get; set; }
        public string ReportName { get; set; }
        public string ReportURL { get; set; }
        public int SecurityKeyID { get; set; }
        /// <summary>
        /// isActive is a plain bool, so unlike the nullable flags below it can't be null and
        /// defaults to false.
        /// </summary>
        public bool isActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }
        public Nullable<bool> IsShowInLeadDetails { get; set; }
        public Nullable<bool> ExportReport { get; set; }
        public Nullable<bool> ExportVersion { get; set; }
        public Nullable<int> RelationID { get; set; }
        public string RelationName { get; set; }
        public Nullable<bool> IsShowInQuoteDetails { get; set; }
        public Nullable<bool> LeadDefaultReport { get; set; }
        public Nullable<bool> SalesDefaultReport { get; set; }
        public Nullable<bool> IsScheduling { get; set; }
        public Nullable<bool> DirectExport { get; set; }
        /// <summary>
        /// ExportFileType is a nullable int with no enum or range check here, so any integer or
        /// null is accepted.
        /// </summary>
        public Nullable<int> ExportFileType { get; set; }
        public Nullable<bool> IsShowInPolicyDetails { get; set; }
        public Nullable<bool> IsPolicyExportReport { get; set; }
    }
}
