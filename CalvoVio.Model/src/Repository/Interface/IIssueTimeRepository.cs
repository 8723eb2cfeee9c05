/*
 * Declares the data-access contract for issue time entries: read by entry id, list by issue id or
 * in full, add with an int result, update and delete.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface IIssueTimeRepository
    {
        IssueTimeModel GetIssueTimeByIssueTimeID(int issueTimeId);
        /// <summary>
        /// Returns all time entries for one issue; GetAllIssueTime takes no filter.
        /// </summary>
        IList<IssueTimeModel> GetIssueTimeByIssueID(int issueId);
        IList<IssueTimeModel> GetAllIssueTime();
        int AddNewIssueTime(IssueTimeModel issueTimeModel);
        bool UpdateIssueTime(IssueTimeModel issueTimeModel);
        bool DeleteIssueTime(int issueTimeId);
    }
}
