using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Describes a custom page and where it appears: menu placement, display order, security key
    /// and template. Flags control whether it shows in quote, lead and policy details or wizards,
    /// or as an external page. Follow-up fields pick the pages for successful and unsuccessful
    /// outcomes, with separate quote and policy sets.
    /// </summary>
    public class CustomPageModel
    {
        public int CustomPageID { get; set; }
        public string PageName { get; set; }
        public bool IsActive { get; set; }
        public int DisplayOrder { get; set; }
        public int SecurityKeyID { get; set; }
        public bool ShowInMenu { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }
        public string CustomPageTemplate { get; set; }
        public bool IsShowInQuoteDetails { get; set; }
        public bool IsShowInLeadDetails { get; set; }
        /// <summary>
        /// From IsDeleted on, the flags are Nullable&lt;bool&gt; rather than the plain bool flags
        /// above, so readers must treat null separately from false.
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<bool> IsShowInQuoteWizard { get; set; }
        public Nullable<bool> IsShowAsExternalPage { get; set; }
        public Nullable<bool> IsFollowUpPage { get; set; }
        /// <summary>
        /// These four nullable ints hold the follow-up choice for successful and unsuccessful
        /// outcomes, each with and without an external page; null means none is set.
        /// </summary>
        public Nullable<int> FollowUpPageSuccesful { get; set; }
        public Nullable<int> FollowUpPageUnSuccesful { get; set; }
        public Nullable<int> FollowUpPageSuccesfulWithExternalPage { get; set; }
        public Nullable<int> FollowUpPageUnSuccesfulWithExternalPage { get; set; }
        /// <summary>
        /// Policy flags mirror the quote details, wizard and external-page flags above.
        /// </summary>
        public Nullable<bool> IsShowInPolicyDetails { get; set; }
        public Nullable<bool> IsShowInPolicyWizard { get; set; }
        public Nullable<bool> IsShowPolicyAsExternalPage { get; set; }
        /// <summary>
        /// The policy follow-up set repeats the four outcome fields above with a ForPolicy suffix
        /// and is enabled by IsFollowUpPageForPolicy, not by IsFollowUpPage.
        /// </summary>
        public Nullable<int> FollowUpPageSuccesfulForPolicy { get; set; }
        public Nullable<int> FollowUpPageUnSuccesfulForPolicy { get; set; }
        public Nullable<int> FollowUpPageSuccesfulWithExternalPageForPolicy { get; set; }
        public Nullable<int> FollowUpPageUnSuccesfulWithExternalPageForPolicy { get; set; }
        public Nullable<bool> IsFollowUpPageForPolicy { get; set; }
        public Nullable<bool> IsShowRoadMapFinalize { get; set; }
        public Nullable<bool> IsDocumentSharing { get; set; }
    }
}
