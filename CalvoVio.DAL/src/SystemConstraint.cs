/*
 * Holds one named system constraint: a type and a key field/value pair, per-page UI switches, a
 * report viewer, size limits, a time zone and endpoint connection settings. Most UI switches are
 * nullable bools, so each can be true, false or unset. Whoever reads them must decide what unset
 * means.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class SystemConstraint : BaseModel<int?>
    {
        [Key]
        public int SystemConstraintID { get; set; }
        public string SystemConstraintName { get; set; }
        public string SystemConstraintType { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public bool IsActive { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Reading .Value on an unset nullable flag throws InvalidOperationException;
        /// GetValueOrDefault returns false instead.
        /// </summary>
        public Nullable<bool> EnableExportButton { get; set; }
        public Nullable<bool> EnablePrintButton { get; set; }
        public Nullable<bool> EnableSearchField { get; set; }
        public Nullable<bool> EnablePaging { get; set; }
        public Nullable<bool> EnableRefreshButton { get; set; }
        public Nullable<bool> EnableToolbar { get; set; }
        public Nullable<bool> EnableCollapseToolbar { get; set; }
        public Nullable<int> ReportViewerID { get; set; }
        public string ViewReportButtonAlignment { get; set; }
        public Nullable<bool> IsBackButton { get; set; }
        public Nullable<bool> IsChangeModule { get; set; }
        public Nullable<bool> LeftMenuItem { get; set; }
        public Nullable<bool> IsCloseTabBrowser { get; set; }
        public Nullable<int> SecurityKeyID { get; set; }
        public Nullable<bool> IsPageReload { get; set; }
        public Nullable<int> DocumentTypeID { get; set; }
        /// <summary>
        /// Both size limits are nullable decimals, so a fractional limit such as 2.5 can be stored;
        /// this class states no unit for them.
        /// </summary>
        public Nullable<decimal> MaximumEmailSize { get; set; }
        public Nullable<decimal> MaximumFileSize { get; set; }
        public Nullable<int> TimeZoneID { get; set; }
        /// <summary>
        /// EndpointURL through CustomerSpecificPassword are all strings with no length or format
        /// attributes.
        /// </summary>
        public string EndpointURL { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
        public string DomainGUID { get; set; }
        public string ExternalProgramID { get; set; }
        public string CustomerSpecificPassword { get; set; }
    }
}
