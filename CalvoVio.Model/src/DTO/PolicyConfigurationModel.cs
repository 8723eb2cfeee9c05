/*
 * Holds the settings for policy handling: a status, report IDs and UNC paths for exports, item
 * group kinds for additions and deductions, query texts for pricing, and flags for inheritance and
 * display.
 */
using System;


namespace CalvoVio.Model.DTO
{
    public class PolicyConfigurationModel
    {
        public int PolicyConfigurationID { get; set; }
        public int? StatusID { get; set; }
        public string ReportID { get; set; }
        public int? ItemGroupKindIDForAddition { get; set; }
        public int? ItemGroupKindIDForDeduction { get; set; }
        /// <summary>
        /// The query is stored as text only; this class neither runs nor checks it, and the same
        /// holds for PriceMappingQuery.
        /// </summary>
        public string PricingInformationQuery { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public string UNCExportReportPath { get; set; }
        public string UNCExportReportVersionPath { get; set; }
        /// <summary>
        /// The inheritance flags are nullable bools, so each can be true, false or unset.
        /// </summary>
        public bool? EnableInheritanceFromPolicy { get; set; }
        public bool? InheritEmployee { get; set; }
        public bool? InheritDate { get; set; }
        public bool? InheritReminderDate { get; set; }
        public bool? AlwaysInheritPolicy { get; set; }
        public string ExportVersionReportID { get; set; }
        public string PriceMappingQuery { get; set; }
        public bool? IsShowTotalPrice { get; set; }
        public int? QuoteStatusID { get; set; }
        public bool? EnablePolicyQuality { get; set; }
    }
}
