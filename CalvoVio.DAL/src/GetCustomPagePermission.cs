/*
 * Custom page data plus its permission id, keyed by CustomPageID. Beyond the name, security key,
 * display order and audit fields, it carries many display flags and follow-up page values, in a
 * general set and a policy set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetCustomPagePermission
    {
        [Key]
        public int CustomPageID { get; set; }

        public string PageName { get; set; }

        public int SecurityKeyID { get; set; }

        public bool IsActive { get; set; }

        public bool ShowInMenu { get; set; }

        public int DisplayOrder { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }

        /// <summary>
        /// CustomPagePermissionId is a required int that defaults to 0, unlike the nullable
        /// CreatedUser and UpdatedUser.
        /// </summary>
        public int CustomPagePermissionId { get; set; }

        /// <summary>
        /// IsShowInLeadDetails and IsShowInQuoteDetails are required bools, but most show flags
        /// after them are nullable, so null and false can differ.
        /// </summary>
        public bool IsShowInLeadDetails { get; set; }

        public bool IsShowInQuoteDetails { get; set; }

        public bool? IsDeleted { get; set; }
        public bool? IsShowInQuoteWizard { get; set; }
        public bool? IsShowAsExternalPage { get; set; }

        public bool? IsFollowUpPage { get; set; }

        /// <summary>
        /// The four general follow-up page members are nullable ints, and each has a ForPolicy twin
        /// further down.
        /// </summary>
        public int? FollowUpPageSuccesful { get; set; }

        public int? FollowUpPageUnSuccesful { get; set; }

        public int? FollowUpPageSuccesfulWithExternalPage { get; set; }

        public int? FollowUpPageUnSuccesfulWithExternalPage { get; set; }

        public bool? IsShowInPolicyDetails { get; set; }
        public bool? IsShowInPolicyWizard { get; set; }

        public bool? IsShowPolicyAsExternalPage { get; set; }
        public int? FollowUpPageSuccesfulForPolicy { get; set; }

        public int? FollowUpPageUnSuccesfulForPolicy { get; set; }

        public int? FollowUpPageSuccesfulWithExternalPageForPolicy { get; set; }

        public int? FollowUpPageUnSuccesfulWithExternalPageForPolicy { get; set; }

        public bool? IsFollowUpPageForPolicy { get; set; }
        public bool? IsShowRoadMapFinalize { get; set; }

        public bool? IsDocumentSharing { get; set; }

        public bool? IsLandingpage { get; set; }

        /// <summary>
        /// QuestionaryIDs is a single string rather than a list, so callers must split or parse it.
        /// </summary>
        public string QuestionaryIDs { get; set; }
    }
}
