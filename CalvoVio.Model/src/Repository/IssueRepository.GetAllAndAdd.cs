/*
 * Reads and stores issue records through the dataContext that the repository inherits. GetAllIssue
 * turns every issue into an IssueModel, looks up each one's cover type name and sorts the list by
 * issue name. AddNewIssue first reads the optional due date text. It then builds an Issue entity
 * and hands it to AddNew. If the creator's display name is found, it also adds an "Issue Created
 * by" comment and saves again. Both methods log any failure through ErrorLogHandling and then
 * rethrow it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

using System.Data.Entity;
using System.Linq.Expressions;
using System.Transactions;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository : BaseRepository<Issue, CalvoVioDBContext>, IIssueRepository
    {
        /// <summary>
        /// Get all issue list
        /// </summary>
        /// <returns></returns>
        public IList<IssueModel> GetAllIssue()
        {
            // This is assigned only inside the try, and the catch always rethrows, so the return
            // below is reached only after a successful query.
            List<IssueModel> queryResults;
            try
            {
                // The Select and the cover type lookup inside it form one query, and ToList runs
                // it within the try. When no cover type matches, FirstOrDefault leaves
                // CoverTypeName null. The sort by IssueName is applied to the projected models.
                queryResults = dataContext.Issues.Select(i => new IssueModel
                                {
                                    ProjectCategoryID = i.ProjectCategoryID,
                                    IssueName = i.IssueName,
                                    ProjectID = i.ProjectID,
                                    ProjectPhaseID = i.ProjectPhaseID,
                                    ProjectPriorityID = i.ProjectPriorityID,
                                    UserID = i.UserID,
                                    StatusID = i.StatusID,
                                    Hours = i.Hours,
                                    IsAccepted = i.IsAccepted,
                                    IssueID = i.IssueID,
                                    IssueDescription = i.IssueDescription,
                                    CreatedAt =i.CreatedAt,
                                    CreatedUser =i.CreatedUser,
                                    UpdatedAt = i.UpdatedAt,
                                    UpdatedUser = i.UpdatedUser,
                                    ApplicationVersion = i.ApplicationVersion,
                                    DueDate = i.DueDate,
                                    CoverTypeID = i.CoverTypeID,
                                    CoverTypeName = dataContext.CoverTypes.Where(ct => ct.CoverTypeID == i.CoverTypeID).Select(c => c.CoverTypeName).FirstOrDefault()
                                }).OrderBy(i => i.IssueName).ToList();
            }
            catch (Exception ex)
            {
                ErrorLogHandling _objLogger = new ErrorLogHandling();
                // The stack trace and message are logged here, before the exception is thrown
                // again.
                _objLogger.SaveError("", "System", "IssueRepository/GetAllIssue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Issue");
                throw ex;

            }

            return queryResults;
        }

        /// <summary>
        /// Add new issues
        /// </summary>
        /// <param name="issueModel"></param>
        ///<returns></returns>
        public int AddNewIssue(IssueModel issueModel)
        {
            try
            {
                if (!string.IsNullOrEmpty(issueModel.strDueDate))
                {
                    // The due date is first read with its dash-separated parts in the order given,
                    // as day-month-year, or by DateTime.Parse when it does not fit that form. If
                    // that parse throws, the first two parts are swapped and it is read again, so
                    // both "day-month-year" and "month-day-year" inputs can succeed. Only the
                    // first three parts are kept and anything after a third dash is dropped.
                    try
                    {
                        // A date with fewer than two dashes makes date[2] throw. The catch splits
                        // the same text and throws again, so the error reaches the general catch
                        // at the end.
                        var date = issueModel.strDueDate.Split('-');
                        string dateSting = date[0] + '-' + date[1] + '-' + date[2];
                        // Example: first part 15 and second part 3 match d-M-yyyy as day 15 of
                        // month 3. With the parts swapped, the exact parse fails because there is
                        // no month 15. DateTime.Parse is then tried; if it throws, the catch swaps
                        // the parts back and parses day 15 of month 3.
                        issueModel.DueDate = DateTime.TryParseExact(dateSting, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(dateSting);
                    }
                    catch
                    {
                        var date = issueModel.strDueDate.Split('-');
                        string dateSting =   date[1] + '-' + date[0] + '-' + date[2];
                        issueModel.DueDate = DateTime.Parse(dateSting);
                    }
                }
                // IsAccepted is false only when SessionHelper.IsCustomer is true; false or null
                // gives true. A null UserID falls back to CreatedUser. A CoverTypeID of 0 or null
                // takes the project's CoverTypeID, or that field's default when no project
                // matches.
                var issueData = new Issue
                {
                    IssueID = issueModel.IssueID,
                    IssueName = issueModel.IssueName,
                    IssueDescription = issueModel.IssueDescription,
                    ProjectCategoryID = issueModel.ProjectCategoryID,
                    ProjectPhaseID = issueModel.ProjectPhaseID,
                    ProjectPriorityID = issueModel.ProjectPriorityID,
                    StatusID = issueModel.StatusID,
                    Hours = issueModel.Hours,
                    IsAccepted = (SessionHelper.IsCustomer == true) ? false : true,
                    UserID = (issueModel.UserID != null) ? issueModel.UserID : issueModel.CreatedUser,
                    ProjectID = issueModel.ProjectID,
                    CreatedUser = issueModel.CreatedUser,
                    CreatedAt=DateTime.Now,
                    UpdatedUser = issueModel.UpdatedUser,
                    ApplicationVersion = issueModel.ApplicationVersion,
                    DueDate = issueModel.DueDate,
                    CoverTypeID = (issueModel.CoverTypeID == 0 || issueModel.CoverTypeID == null) ? dataContext.Projects.Where(c => c.ProjectID == issueModel.ProjectID).Select(c => c.CoverTypeID).FirstOrDefault() : issueModel.CoverTypeID,
                    
                };

                // The IssueID returned and written into the creation comment is read from
                // issueData after this call.
                AddNew(issueData);

                // If no user has the CreatedUser ID, FirstOrDefault returns null and reading
                // DisplayName throws. That error then reaches the general catch.
                issueModel.CreateUserName = dataContext.Users.FirstOrDefault(i => i.UserID == issueData.CreatedUser).DisplayName;
                // With no display name, the issue stays added and no creation comment is written.
                if(issueModel.CreateUserName!=null)
                {
                    var issueComment = new IssueComment
                    {
                        IssueID=issueData.IssueID,
                        CommentDescription="Issue Created by "+issueModel.CreateUserName,
                        CreatedUser = issueModel.CreatedUser,
                        UpdatedUser = issueModel.UpdatedUser,
                        CreatedAt=DateTime.Now,
                        
                    };
                    dataContext.IssueComments.Add(issueComment);
                    // This second save stores only the comment; the issue itself went through
                    // AddNew.
                    dataContext.SaveChanges();
                }

                return (issueData.IssueID);

            }catch (DbEntityValidationException dbEx) {
                // Each pass of the loop below overwrites errormsg. When several entities fail, the
                // logged text holds only the last entity's header and its property errors.
                string errormsg = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errormsg = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                        errormsg +=
                            Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    
                }

                ErrorLogHandling _objLogger = new ErrorLogHandling();
                _objLogger.SaveError("", "System", "IssueRepository/AddNewIssue", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errormsg);
                // Validation failures are logged with the per-property detail and then rethrown to
                // the caller.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling _objLogger = new ErrorLogHandling();
                // Any other failure is logged with a fixed description instead of validation
                // detail, then rethrown.
                _objLogger.SaveError("", "System", "IssueRepository/AddNewIssue", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Issue");
                throw ex;
            }

        }
    }
}
