/*
 * Applies edits from an issue list to a stored issue and loads the issues of a release.
 * UpdateIssueOnList looks up the tracked Issue by ID and copies only the fields the model
 * supplies. It stamps the update time and session user, passes the entity to the base repository's
 * Update, and may then add the remark as a new IssueComment saved on its own. GetIssueByReleaseId
 * runs a stored procedure and maps each row to an IssueModel. Both methods log any failure through
 * ErrorLogHandling and rethrow it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.Repository.Interface;
using Newtonsoft.Json;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository: BaseRepository<Issue,CalvoVioDBContext>,IIssueRepository
    {
        /// <summary>
        /// Returns false when no issue has the given ID and true once the changes are applied; any
        /// exception is logged and rethrown rather than turned into false.
        /// </summary>
        public bool UpdateIssueOnList(IssueModel issueModel)
        {
            try
            {
                // FirstOrDefault yields null for an unknown ID, which leads to the false branch
                // instead of an exception.
                Issue issue = dataContext.Issues.FirstOrDefault(i => i.IssueID == issueModel.IssueID);
                if (issue != null)
                {
                    issue.IssueID = issueModel.IssueID;
                    // Parsing writes into issueModel.DueDate, and that value reaches the entity
                    // only through the matching non-empty check further down.
                    if (!string.IsNullOrEmpty(issueModel.strDueDate))
                    {
                        try
                        {
                            // The due date is rebuilt from its first three '-' parts and read as
                            // day-month-year, or parsed with the current culture when it does not
                            // fit that form. If that throws, the first two parts are
                            // swapped and parsed again, so both day-first and month-first strings
                            // are accepted. Fewer than three parts, or a string that fails both
                            // ways, throws from the catch block.
                            var dateArr = issueModel.strDueDate.Split('-');
                            string dueDate = dateArr[0] + "-" + dateArr[1] + "-" + dateArr[2];
                            issueModel.DueDate = DateTime.TryParseExact(dueDate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(dueDate);
                        }
                        catch
                        {
                            // For "03-25-2024", if the first attempt threw, the retry parses
                            // "25-03-2024" with the current culture, which succeeds only where
                            // that culture reads the day first.
                            var dateArr = issueModel.strDueDate.Split('-');
                            string dueDate = dateArr[1] + "-" + dateArr[0] + "-" + dateArr[2];
                            issueModel.DueDate = DateTime.Parse(dueDate);
                        }
                    }
                    // A null field leaves the stored value unchanged, so a model that carries only
                    // a status changes only the status.
                    if (issueModel.ProjectPriorityID != null)
                    {
                        issue.ProjectPriorityID = issueModel.ProjectPriorityID;
                    }
                    if (issueModel.StatusID != null)
                    {
                        issue.StatusID = issueModel.StatusID;
                    }
                    if (issueModel.UserID != null)
                    {
                        issue.UserID = issueModel.UserID;
                    }
                    if (!string.IsNullOrEmpty(issueModel.strDueDate))
                    {
                        issue.DueDate = issueModel.DueDate;
                    }
                    // The update time and user come from the server clock and the session, never
                    // from the model.
                    issue.UpdatedAt = DateTime.Now;
                    issue.UpdatedUser = SessionHelper.UserID;
                    // Update from BaseRepository is called before the remark is handled, so the
                    // comment step runs after the issue has been handed on.
                    Update(issue);
                    // Any non-null remark, an empty string included, becomes a new comment row,
                    // saved by its own SaveChanges call.
                    if (issueModel.Remark != null)
                    {
                        IssueComment issueComment = new IssueComment();
                        issueComment.IssueID = issue.IssueID;
                        issueComment.CommentDescription = issueModel.Remark;
                        issueComment.CreatedAt = DateTime.Now;
                        issueComment.CreatedUser = SessionHelper.UserID;
                        dataContext.IssueComments.Add(issueComment);
                        dataContext.SaveChanges();
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (DbEntityValidationException dbEx)
            {
                // Each entity's header replaces the text built so far, so the logged detail holds
                // only the last entity's header and its property errors.
                var fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errLog = new ErrorLogHandling();
                // The error is logged under "System" with the method path as its source before the
                // same exception is rethrown to the caller.
                errLog.SaveError("", "System", "IssueRepository/UpdateIssueOnList", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "IssueRepository/UpdateIssueOnList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateIssueOnList Issue");
                throw ex;
            }
        }

        public IList<IssueModel> GetIssueByReleaseId(int releaseId)
        {
            try
            {
                var issues = dataContext.IssueWithOtherDatas.SqlQuery("dbo.GetAllIssueByReleaseID @p0",
                    releaseId);
                // ToList materializes the rows first, so the projection runs in memory and is not
                // translated to SQL; a release with no issues gives an empty list.
                var iss = issues.ToList().Select(i => new IssueModel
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
                    ApplicationVersion = i.ApplicationVersion,
                    DueDate = i.DueDate,
                    CoverTypeID = i.CoverTypeID,
                    CoverTypeName = i.CoverTypeName
                }).ToList();
                return iss;
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown, so callers never get null from this method.
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "IssueRepository/GetIssueByReleaseId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetIssueByReleaseId");
                throw ex;
            }
        }
    }
}
