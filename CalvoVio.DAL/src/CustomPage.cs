/*
 * Entity for a configurable page: a template, menu placement, display order, visibility flags for
 * quote, lead and policy screens, and follow-up page links.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPage : BaseModel<int?>
    {
        [Key]
        public int CustomPageID { get; set; }

        public string PageName { get; set; }

        public bool IsActive { get; set; }

        public int DisplayOrder { get; set; }

        public int SecurityKeyID { get; set; }

        public bool ShowInMenu { get; set; }

        public string CustomPageTemplate { get; set; }

        public bool IsShowInQuoteDetails { get; set; }

        public bool IsShowInLeadDetails { get; set; }
        /// <summary>
        /// Flags from here on are nullable, so null is a third state beside true and false.
        /// </summary>
        public bool? IsDeleted { get; set; }
        public bool? IsShowInQuoteWizard { get; set; }
        public bool? IsShowAsExternalPage { get; set; }
        public bool? IsFollowUpPage { get; set; }
        /// <summary>
        /// The follow-up fields hold nullable ints, one per outcome and external-page case for the
        /// quote flow.
        /// </summary>
        public int? FollowUpPageSuccesful { get; set; }
        public int? FollowUpPageUnSuccesful { get; set; }
        public int? FollowUpPageSuccesfulWithExternalPage { get; set; }
        public int? FollowUpPageUnSuccesfulWithExternalPage { get; set; }
        public bool? IsShowInPolicyDetails { get; set; }

        public bool? IsShowInPolicyWizard { get; set; }

        public bool? IsShowPolicyAsExternalPage { get; set; }
        
        /// <summary>
        /// Policy counterparts of the four follow-up fields above, each also nullable.
        /// </summary>
        public int? FollowUpPageSuccesfulForPolicy { get; set; }
        public int? FollowUpPageUnSuccesfulForPolicy { get; set; }
        public int? FollowUpPageSuccesfulWithExternalPageForPolicy { get; set; }
        public int? FollowUpPageUnSuccesfulWithExternalPageForPolicy { get; set; }
        public bool? IsFollowUpPageForPolicy { get; set; }
        
        public bool? IsShowRoadMapFinalize { get; set; }
        public bool? IsDocumentSharing { get; set; }
        public bool? IsLandingpage { get; set; }
        /// <summary>
        /// Several ids in one string; nothing in the type checks its format.
        /// </summary>
        public string QuestionaryIDs { get; set; }
    }
}
