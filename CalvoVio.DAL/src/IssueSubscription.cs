/*
 * Links a subscribed user to an issue and/or an issue preset; the user ID is required while both
 * issue-side IDs are nullable.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

public class IssueSubscription : BaseModel<Nullable<int>>
    {
        [Key]
        public int IssueSubscriptionID { get; set; }
        public Nullable<int> IssueID { get; set; }
        public int SubscribedUserID { get; set; }
        public Nullable<int> IssuePresetID { get; set; }
    }
}
