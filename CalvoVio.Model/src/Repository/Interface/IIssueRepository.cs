/*
 * Declares the data-access contract for IssueModel records: single and bulk reads, add, update,
 * delete and acceptance updates. It also exposes filtered, sorted and paged issue searches,
 * realisation time sheet queries, and board updates by column group. The filtered list and the
 * column-group list take almost the same filter set.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System;
    using System.Collections.Generic;

    public interface IIssueRepository
    {
        IssueModel GetIssueByIssueID(int issueId);
        /// <summary>
        /// The two Boolean flags and the project id are positional; isFinalStatus comes first and
        /// allissue last.
        /// </summary>
        IList<IssueModel> GetIssueByProjectID(Boolean isFinalStatus, int projectId, Boolean allissue);
        IList<IssueModel> GetAllIssue();
        int AddNewIssue(IssueModel issueModel);
        bool UpdateIssue(IssueModel issueModel);
        bool DeleteIssue(int issueId);
        IList<IssueModel> GetCustomerIssueByProjectID(int projectId);
        bool UpdateIssueAccepted(IList<IssueModel> issueModel);
        IList<RealisationWithOtherDataModel> GetAllRealisationTimeSheet();
        /// <summary>
        /// Relation, project and phase ids arrive as strings, and dates as nullable DateTime, so a
        /// filter can be left out by passing null. Paging is pageNo with pageCount, and sorting is
        /// a bool order plus a column name.
        /// </summary>
        IList<RealisationWithOtherDataModel> GetAllRealisationTimeSheetByParameters(string relationID, string projectID, string projectPhaseID, 
               DateTime? fromDate, DateTime? toDate,bool sortOrder, string sortName,int pageNo,int pageCount);
        IList<IssueModel> GetAllIssueByUser(int userId);
        /// <summary>
        /// Search text comes first, then page number, page size, sort direction and sort column.
        /// </summary>
        IList<IssueModel> GetSearchIssueDetails(string searchString, int pageNo, int pageSizeCount, Boolean sortOrder, string sortName);
        IssueModel GetIssueByCreatedID(int createdId);
        bool UpdateIssueOnList(IssueModel issueModel);
        /// <summary>
        /// Every id filter is a string and both dates are nullable, so any filter can be omitted.
        /// releaseId sits last, after the paging arguments.
        /// </summary>
        IList<IssueModel> GetAllIssueBySelectedProjectId(Boolean isFinalStatus, string projectId, string projectpriorityId, string projectcategoryId,
            string assignedtoId, string subscriptionId, string statusId, string relationId, string createdById, Boolean allissue, DateTime? startDate,
            DateTime? endDate, string issueName,Boolean sortOrder,string sortName,int pageNo,int pageSizeCount,string releaseId);

        IList<IssueModel> GetIssueByReleaseId(int releaseId);
        bool UpdateIssueFromBoard(int issueId);
        /// <summary>
        /// Takes the same filters as GetAllIssueBySelectedProjectId, plus groupColumnId placed
        /// before releaseId, and returns TrelloIssueModel rather than IssueModel. Because most
        /// arguments are strings or bools, a mistake in their order still compiles.
        /// </summary>
        IList<TrelloIssueModel> GetAllIssueByColumnGroupList(Boolean isFinalStatus, string projectId, string projectpriorityId, string projectcategoryId, string assignedtoId, string subscriptionId, string statusId, string relationId, string createdById, Boolean allissue, DateTime? startDate,
           DateTime? endDate, string issueName, bool sortOrder, string sortName, int pageNo, int pageSizeCount, int groupColumnId, string releaseId);

        /// <summary>
        /// Takes three ints: an id, the issue id, and the target column group id.
        /// </summary>
        bool UpdateIssueFromDragAndDrop(int id, int issueId, int groupColumnId);
    }
}
