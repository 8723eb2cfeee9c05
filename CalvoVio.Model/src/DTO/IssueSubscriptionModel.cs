/*
 * Subscribes a user, by ID and by name, to an issue and/or an issue preset, with audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class IssueSubscriptionModel
    {
        public int IssueSubscriptionID { get; set; }
        public Nullable<int> IssueID { get; set; }
        public int SubscribedUserID { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Like IssueID this may be null, and the class does not require exactly one of the two to
        /// be set.
        /// </summary>
        public Nullable<int> IssuePresetID { get; set; }
    }
}
