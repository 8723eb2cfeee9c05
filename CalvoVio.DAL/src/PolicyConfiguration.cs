/*
 * Holds policy settings: status and quote status IDs, report IDs, export paths, two item group
 * kind IDs, query text for pricing and price mapping, and nullable flags for inheritance and
 * display.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class PolicyConfiguration : BaseModel<int?>
    {
        [Key]
        public int PolicyConfigurationID { get; set; }
        public int? StatusID { get; set; }
        /// <summary>
        /// ReportID and ExportVersionReportID are strings, not ints like the other IDs.
        /// </summary>
        public string ReportID { get; set; }
        public int? ItemGroupKindIDForAddition { get; set; }
        public int? ItemGroupKindIDForDeduction { get; set; }
        public string PricingInformationQuery { get; set; }
        public string UNCExportReportPath { get; set; }
        public string UNCExportReportVersionPath { get; set; }
        /// <summary>
        /// The Inherit flags are separate nullable fields; nothing here ties them to
        /// EnableInheritanceFromPolicy or AlwaysInheritPolicy.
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
