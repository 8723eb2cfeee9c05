/*
 * Declares the contract for issue subscriptions: list by issue or preset, add, update, delete, and
 * subscribe the logged-in user.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;
    public interface IIssueSubscriptionRepository
    {
        IList<IssueSubscriptionModel> GetSubscripitionByIssueId(int issueID);
        int AddNewIssueSubscription(IssueSubscriptionModel issueSubscriptionModel);
        bool UpdateIssueSubscription(IssueSubscriptionModel issueSubscriptionModel);
        bool DeleteIssueSubscription(int issueSubscriptionID);
        /// <summary>
        /// The parameter is named issueID, but the method is keyed by issue preset.
        /// </summary>
        IList<IssueSubscriptionModel> GetSubscripitionByIssuePresetId(int issueID);
        /// <summary>
        /// Takes the issue id and the project id but no user id; the user comes from outside this
        /// call.
        /// </summary>
        bool AssignLoginUserToSubscription(int issueId, int projectId);
    }
}
