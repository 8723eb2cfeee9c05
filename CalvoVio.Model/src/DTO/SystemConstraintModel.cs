/*
 * Describes one constraint record identified by a name, type and key field/value pair, together
 * with many optional display switches for toolbar, buttons, paging and navigation, size limits, a
 * time zone reference and endpoint connection fields. All properties are plain auto-properties, so
 * nothing here checks that the switches or limits are consistent with each other.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class SystemConstraintModel
    {
        public int SystemConstraintID { get; set; }
        public string SystemConstraintName { get; set; }
        public string SystemConstraintType { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        /// <summary>
        /// Unlike the switches below, IsActive is a plain bool and defaults to false.
        /// </summary>
        public bool IsActive { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// These switches are nullable, so code reading them must decide what an unset value means;
        /// false and null are not the same here.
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
        /// Both size limits are nullable decimals with no unit or range enforced by this class.
        /// </summary>
        public Nullable<decimal> MaximumEmailSize { get; set; }
        public Nullable<decimal> MaximumFileSize { get; set; }
        public Nullable<int> TimeZoneID { get; set; }
        public string EndpointURL { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Domain { get; set; }
        public string DomainGUID { get; set; }
        public string ExternalProgramID { get; set; }
    }
}
