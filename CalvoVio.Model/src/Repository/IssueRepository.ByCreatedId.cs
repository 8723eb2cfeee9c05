/*
 * Finds one issue created by a given user and turns it into an IssueModel in a single query. The
 * same query also pulls the assignee's email, the status's final flag and the cover type name from
 * their related tables. Any failure is logged through ErrorLogHandling and then thrown again to
 * the caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository: BaseRepository<Issue, CalvoVioDBContext>, IIssueRepository
    {
        /// <summary>
        /// Returns the first issue whose CreatedUser equals createdId, or null when there is none.
        /// No ordering is applied, so when several issues match, the database decides which one
        /// comes back.
        /// </summary>
        public IssueModel GetIssueByCreatedID(int createdId)
        {
            IssueModel issue;
            try
            {
                // The email, IsFinal and CoverTypeName subqueries each use FirstOrDefault, so a
                // missing related row gives null or false rather than an error.
                issue = (from p in dataContext.Issues
                         where p.CreatedUser == createdId
                         select new IssueModel
                         {
                             ProjectCategoryID = p.ProjectCategoryID,
                             IssueName = p.IssueName,
                             ProjectID = p.ProjectID,
                             ProjectPhaseID = p.ProjectPhaseID,
                             ProjectPriorityID = p.ProjectPriorityID != null ? p.ProjectPriorityID : 0,
                             UserID = p.UserID,
                             EmailAddress = dataContext.Users.Where(u => u.UserID == p.UserID).Select(u => u.EmailAddress).FirstOrDefault(),
                             StatusID = p.StatusID,
                             IsFinal = dataContext.Status.Where(s => s.Id == p.StatusID).Select(s => s.IsFinal).FirstOrDefault(),
                             Hours = p.Hours,
                             IssueID = p.IssueID,
                             IsAccepted = p.IsAccepted,
                             IssueDescription = p.IssueDescription,
                             CreatedAt = p.CreatedAt,
                             CreatedUser = p.CreatedUser,
                             UpdatedAt = p.UpdatedAt,
                             UpdatedUser = p.UpdatedUser,
                             ApplicationVersion = p.ApplicationVersion,
                             DueDate = p.DueDate,
                             CoverTypeID = p.CoverTypeID,
                             CoverTypeName = dataContext.CoverTypes.Where(c => c.CoverTypeID == p.CoverTypeID).Select(c => c.CoverTypeName).FirstOrDefault()

                         }).FirstOrDefault();
                return issue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                // The stack trace, message and this method's name are saved so the failure can be
                // traced later.
                err.SaveError("", "System", "IssueRepository/GetIssueByCreatedID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Issue By Created ID");
                // Throwing again after logging means callers still see the failure instead of
                // getting a null issue.
                throw ex;
            }
        }
    }
}
