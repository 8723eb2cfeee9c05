/*
 * Declares the contract that links releases to issues and to issue presets. It lists links by
 * either key and adds, updates or deletes a single link.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IIssueReleaseRepository
    {
        IList<IssueReleaseModel> GetIssueReleaseByIssueId(int issueID);
        int AddNewIssueRelease(IssueReleaseModel issueReleaseModel);
        bool UpdateIssueRelease(IssueReleaseModel issueReleaseModel);
        bool DeleteIssueRelease(int issueReleaseId);
        /// <summary>
        /// Mirrors GetIssueReleaseByIssueId but is keyed by an issue preset id.
        /// </summary>
        IList<IssueReleaseModel> GetIssueReleaseByIssuePresetId(int issuePresetId);
    }
}
