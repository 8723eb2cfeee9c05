/*
 * Flat read shape carrying every property of CustomPage with the same types, plus SecurityKeyName,
 * but none of the BaseModel audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class CustomPageDataWithOtherData
    {
        /// <summary>
        /// CustomPageID is the key here too, so there is one row per page id.
        /// </summary>
        [Key]
        public int CustomPageID { get; set; }

        public string PageName { get; set; }

        public bool IsActive { get; set; }

        public int DisplayOrder { get; set; }

        public int SecurityKeyID { get; set; }

        public bool ShowInMenu { get; set; }
        public bool IsShowInQuoteDetails { get; set; }

        public bool IsShowInLeadDetails { get; set; }

        public string CustomPageTemplate { get; set; }

        /// <summary>
        /// The only property not found on CustomPage, holding a security key name as text.
        /// </summary>
        public string SecurityKeyName { get; set; }
        
        public bool? IsDeleted { get; set; }
        
        /// <summary>
        /// As on CustomPage, these nullable flags treat null as a third state and the follow-up
        /// ints may be empty.
        /// </summary>
        public bool? IsShowInQuoteWizard { get; set; }
        public bool? IsShowAsExternalPage { get; set; }
        public bool? IsFollowUpPage { get; set; }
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
        /// A plain string of ids, matching CustomPage; its format is not checked here.
        /// </summary>
        public string QuestionaryIDs { get; set; }
    }
}
