/*
 * Describes a cancellation reason and where it applies. Plain bool flags mark the modules it
 * belongs to, and nullable flags control whether a comment is required and which screens show it.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CancellationReasonModel
    {
        public int CancellationReasonID { get; set; }
        public string CancellationReasonName { get; set; }
        public bool ModuleProcessing { get; set; }
        public bool ModuleLeads { get; set; }
        public bool ModuleAdvisor { get; set; }
        public bool ModuleWebForms { get; set; }
        /// <summary>
        /// These timestamps are non-nullable, so an unset value reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public DateTime UpdatedAt { get; set; }
        public bool ModuleTestFlows { get; set; }
        public Nullable<int> SecurityKeyID { get; set; }
        public bool ModuleIssueTracker { get; set; }
        /// <summary>
        /// From here the flags are Nullable&lt;bool&gt;, so null is a third state besides true and
        /// false, and readers must decide how to treat it.
        /// </summary>
        public Nullable<bool> ModuleSales { get; set; }
        public Nullable<bool> CommentRequired { get; set; }
        public Nullable<bool> ShowInLeads { get; set; }
        public Nullable<bool> ShowInSales { get; set; }
        public Nullable<bool> ShowInPages { get; set; }
        public Nullable<bool> ShowInPolicy { get; set; }
        public Nullable<bool> ShowInAssignedQuotesPolicy { get; set; }
    }
}
