/*
 * Reads issues from the database through stored procedures and maps each row into IssueModel
 * objects for callers. The single-issue lookup runs one procedure with the issue id and keeps the
 * first row. The project listing runs another procedure with an optional completed flag, then
 * filters the rows in memory by project, by acceptance and optionally by the session user, and
 * sorts them by issue name. Both methods use the dataContext inherited from BaseRepository. On any
 * exception, both write an error record through ErrorLogHandling and then rethrow.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Web;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Class for manageing the Issue
    /// </summary>
    public partial class IssueRepository : BaseRepository<Issue, CalvoVioDBContext>, IIssueRepository
    {
        /// <summary>
        /// To Get Issue Details  By Issue ID
        /// </summary>
        /// <param name="issueId">For Issue ID</param>
        public IssueModel GetIssueByIssueID(int issueId)
        {
            // This default instance is overwritten by the query result, so when the procedure
            // returns no rows FirstOrDefault makes the method return null, not an empty model.
            IssueModel issue = new IssueModel();
            try
            {
                // The raw query is deferred: the procedure runs with issueId bound as @p0 only
                // when FirstOrDefault enumerates it below.
                var result = dataContext.Database.SqlQuery<IssueModel>("dbo.GetIssueByIssueId @p0", issueId);
                // Only the listed fields are copied, so any other IssueModel property keeps its
                // default, and a null ProjectPriorityID is replaced with 0 so callers never see
                // null there.
                issue = result.Select(i => new IssueModel()
                {
                    ProjectCategoryID = i.ProjectCategoryID,
                    IssueName = i.IssueName,
                    ProjectID = i.ProjectID,
                    ProjectPhaseID = i.ProjectPhaseID,
                    ProjectPriorityID = i.ProjectPriorityID == null ? 0 : i.ProjectPriorityID,
                    UserID = i.UserID,
                    EmailAddress = i.EmailAddress,
                    StatusID = i.StatusID,
                    IsFinal = i.IsFinal,
                    Hours = i.Hours,
                    IssueID = i.IssueID,
                    IsAccepted = i.IsAccepted,
                    DisplayActualHours = i.DisplayActualHours,
                    IssueDescription = i.IssueDescription,
                    CreatedAt = i.CreatedAt,
                    CreatedUser = i.CreatedUser,
                    UpdatedAt = i.UpdatedAt,
                    UpdatedUser = i.UpdatedUser,
                    ApplicationVersion = i.ApplicationVersion,
                    DueDate = i.DueDate,
                    CoverTypeID = i.CoverTypeID,
                    CoverTypeName = i.CoverTypeName
                }).FirstOrDefault();
                return issue;
            }
            catch (Exception ex)
            {
                // Stores the stack trace and message under this method's path before rethrowing;
                // throw ex restarts the exception's stack trace here, so the logged trace is the
                // fuller one.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "IssueRepository/GetIssueByIssueID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Issue By Issue ID");
                throw ex;
            }
        }

       

        /// <summary>
        /// To Get Issue List By Project ID
        /// </summary>
        /// <param name="isFinalStatus">For Issue Final Status</param>
        /// <param name="projectId">For Project ID</param>
        /// <param name="allissue">For allissue</param>
        /// <returns>List of issues</returns>
        public IList<IssueModel> GetIssueByProjectID(bool isFinalStatus, int projectId, bool allissue)
        {
            try
            {
                // Null is passed to the procedure unless isFinalStatus is true; the flag is never
                // set to false. For example, isFinalStatus false sends @p0 as null, and true sends
                // true.
                bool? isCompletedStatus = null;

                if (isFinalStatus)
                {
                    isCompletedStatus = true;
                }
                // When allissue is true, every accepted issue of the project is returned; when it
                // is false, only those whose UserID equals SessionHelper.UserID are returned.
                if (allissue)
                {
                    // The procedure returns rows for all projects matching the flag, and the
                    // Where, Select and OrderBy run in memory over that full result, because LINQ
                    // applied to a raw SQL query is not translated back into SQL.
                    var issue = dataContext.IssueWithOtherDatas
                        .SqlQuery("dbo.GetAllIssueByProjectId @p0", isCompletedStatus)
                        .Where(i => i.ProjectID == projectId && i.IsAccepted == true)
                        .Select(i => new IssueModel()
                        {
                            IssueID = i.IssueID,
                            ProjectCategoryID = i.ProjectCategoryID,
                            IssueName = i.IssueName,
                            ProjectID = i.ProjectID,
                            ProjectPhaseID = i.ProjectPhaseID,
                            ProjectPriorityID = i.ProjectPriorityID,
                            UserID = i.UserID,
                            StatusID = i.StatusID,
                            Hours = i.Hours,
                            IssueDescription = i.IssueDescription,
                            Name = i.Name,
                            AssignUserName = i.AssignUserName,
                            ProjectCategoryName = i.ProjectCategoryName,
                            ProjectName = i.ProjectName,
                            ProjectPhaseName = i.ProjectPhaseName,
                            ProjectPriorityName = i.ProjectPriorityName,
                            UserName = i.UserName,
                            IsAccepted = i.IsAccepted,
                            TotalActualHours = i.TotalActualHours,
                            CreatedAt = i.CreatedAt,
                            CreatedUser = i.CreatedUser,
                            UpdatedAt = i.UpdatedAt,
                            UpdatedUser = i.UpdatedUser,
                            RelationID = i.RelationID,
                            RelationName = i.RelationName,
                            ApplicationVersion = i.ApplicationVersion,
                            DueDate = i.DueDate,
                            CoverTypeID = i.CoverTypeID,
                            CoverTypeName = i.CoverTypeName
                        }).OrderBy(i => i.IssueName).ToList();
                    // The list is sorted by IssueName ascending and is empty rather than null when
                    // no row matches.
                    return issue;
                }
                else
                {
                    // The query and projection are identical to the all-issues branch apart from
                    // the user filter, so any field added to or removed from the mapping must be
                    // changed in both branches to keep the two result shapes equal.
                    var issue = dataContext.IssueWithOtherDatas
                        .SqlQuery("dbo.GetAllIssueByProjectId @p0", isCompletedStatus)
                        .Where(i => i.ProjectID == projectId && i.IsAccepted == true && i.UserID == SessionHelper.UserID)
                        .Select(i => new IssueModel()
                        {
                            IssueID = i.IssueID,
                            ProjectCategoryID = i.ProjectCategoryID,
                            IssueName = i.IssueName,
                            ProjectID = i.ProjectID,
                            ProjectPhaseID = i.ProjectPhaseID,
                            ProjectPriorityID = i.ProjectPriorityID,
                            UserID = i.UserID,
                            StatusID = i.StatusID,
                            Hours = i.Hours,
                            IssueDescription = i.IssueDescription,
                            Name = i.Name,
                            AssignUserName = i.AssignUserName,
                            ProjectCategoryName = i.ProjectCategoryName,
                            ProjectName = i.ProjectName,
                            ProjectPhaseName = i.ProjectPhaseName,
                            ProjectPriorityName = i.ProjectPriorityName,
                            UserName = i.UserName,
                            IsAccepted = i.IsAccepted,
                            TotalActualHours = i.TotalActualHours,
                            CreatedAt = i.CreatedAt,
                            CreatedUser = i.CreatedUser,
                            UpdatedAt = i.UpdatedAt,
                            UpdatedUser = i.UpdatedUser,
                            RelationID = i.RelationID,
                            RelationName = i.RelationName,
                            ApplicationVersion = i.ApplicationVersion,
                            DueDate = i.DueDate,
                            CoverTypeID = i.CoverTypeID,
                            CoverTypeName = i.CoverTypeName
                        }).OrderBy(i => i.IssueName).ToList();
                    return issue;
                }

            }
            catch (Exception ex)
            {
                // Same logging pattern as the single-issue lookup, tagged with this method's path;
                // the exception is rethrown after logging, so callers still see the failure.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "IssueRepository/GetIssueByProjectID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Issue By Project ID");
                throw ex;
            }
        }
    }
}
