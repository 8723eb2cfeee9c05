/*
 * Edits, deletes and accepts issues and serves two read queries, all as part of the issue
 * repository partial class. UpdateIssue and UpdateIssueAccepted load the tracked Issue row by ID,
 * change its fields and pass it to the base Update. DeleteIssue finds the row through the base
 * GetBy and removes it with Delete. The two reads run stored procedures through SqlQuery and then
 * filter or enrich the rows in memory. Each method logs a failure through ErrorLogHandling and
 * then rethrows it.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository : BaseRepository<Issue, CalvoVioDBContext>, IIssueRepository
    {
        #region [-UpdateIssue-]
        /// <summary>
        /// Update Issue
        /// </summary>
        /// <param name="issueModel"></param>
        /// <returns></returns>
        public bool UpdateIssue(IssueModel issueModel)
        {
            try
            {
                // The due date is parsed only when the string is non-empty; otherwise DueDate
                // keeps whatever the model already held, and that value is written to the entity
                // further down.
                if (!string.IsNullOrEmpty(issueModel.strDueDate))
                {
                    try
                    {
                        // First attempt: split on '-' and rejoin the first three parts in their
                        // given order, dropping any extra parts, then parse with the current
                        // culture. Fewer than three parts makes the indexing throw, which also
                        // lands in the fallback.
                        var arDate = issueModel.strDueDate.Split('-');
                        var addDate = arDate[0] + '-' + arDate[1] + '-' + arDate[2];
                        issueModel.DueDate = DateTime.Parse(addDate);
                    }
                    catch
                    {
                        // Fallback swaps the first two parts before parsing. If this also throws,
                        // the exception reaches the outer handlers and is logged and rethrown.
                        var arDate = issueModel.strDueDate.Split('-');
                        var addDate = arDate[1] + '-' + arDate[0] + '-' + arDate[2];
                        issueModel.DueDate = DateTime.Parse(addDate);
                    }
                }
                // FirstOrDefault yields the context-tracked entity, or null when no row has this
                // ID.
                var issue = (from i in dataContext.Issues
                             where i.IssueID == issueModel.IssueID
                            select i).FirstOrDefault();
                // An unknown ID changes nothing and reports false; true only means the row was
                // found and handed to Update.
                if (issue != null)
                {
                    issue.IssueID = issueModel.IssueID;
                    issue.IssueName = issueModel.IssueName;
                    issue.IssueDescription = issueModel.IssueDescription;
                    issue.ProjectCategoryID = issueModel.ProjectCategoryID;
                    issue.ProjectPhaseID = issueModel.ProjectPhaseID;
                    issue.ProjectPriorityID = issueModel.ProjectPriorityID;
                    issue.Hours = issueModel.Hours;
                    // Convert.ToBoolean turns a null value into false, so a model without an
                    // acceptance flag clears it.
                    issue.IsAccepted = Convert.ToBoolean(issueModel.IsAccepted);
                    // An issue with no assigned user is assigned to the user who created it.
                    if (issueModel.UserID == null)
                    {
                        issue.UserID = issueModel.CreatedUser;
                    }
                    else
                    {
                        issue.UserID = issueModel.UserID;
                    }
                    issue.StatusID = issueModel.StatusID;
                    issue.ProjectID = issueModel.ProjectID;
                    // Creation fields are overwritten from the model, so the caller must send the
                    // original creator and creation time or they are lost.
                    issue.CreatedUser = issueModel.CreatedUser;
                    issue.CreatedAt = issueModel.CreatedAt;
                    // UpdatedAt is stamped with the server's local time, not taken from the model.
                    issue.UpdatedAt = DateTime.Now;
                    issue.UpdatedUser = issueModel.UpdatedUser;
                    issue.ApplicationVersion = issueModel.ApplicationVersion;
                    issue.DueDate = issueModel.DueDate;
                    // Null and 0 both mean no cover type chosen, so the project's cover type is
                    // copied. If no project matches, FirstOrDefault gives the type's default
                    // value.
                    if (issueModel.CoverTypeID == null || issueModel.CoverTypeID == 0)
                    {
                        issue.CoverTypeID = (from c in dataContext.Projects
                                             where c.ProjectID == issueModel.ProjectID
                                             select c.CoverTypeID).FirstOrDefault();
                    }
                    else
                    {
                        issue.CoverTypeID = issueModel.CoverTypeID;
                    }
                        
                    // Base-class Update receives the modified tracked entity.
                    Update(issue);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Validation failures are flattened into one text listing the entity type, its
                // state and each property error, and this text is stored with the log entry.
                string sErrorMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    sErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sErrorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                // The first two arguments are fixed ("" and "System"), the third names the method,
                // and the last carries the collected validation text.
                error.SaveError("", "System", "IssueRepository/UpdateIssue", e.StackTrace.ToString(), e.Message.ToString(), sErrorMessage);
                // Rethrown so callers see the failure; the bool result never signals an error.
                throw e;
            }
            catch (Exception e)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "IssueRepository/UpdateIssue", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Update_FlexChartSetting Issue");
                throw e;
            }
        }
        /// <summary>
        /// Delete Issue
        /// </summary>
        /// <param name="issueId"></param>
        /// <returns></returns>
        public bool DeleteIssue(int issueId)
        {
            try
            {
                // GetBy takes a predicate on IssueID; null means nothing to delete, so false is
                // returned.
                var issue = GetBy(pc => pc.IssueID == issueId);
                if (issue != null)
                {
                    Delete(issue);
                    return true;
                }
                return false;
            }

            catch (Exception e)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "IssueRepository/DeleteIssue", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Delete Issue");
                throw e;
            }
        }
        /// <summary>
        /// Get Issue By Project ID
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        public IList<IssueModel> GetCustomerIssueByProjectID(int projectId)
        {
            try
            {
                List<IssueModel> lstIssue = new List<IssueModel>();
                
                // DbSqlQuery is enumerated, not queried, so the procedure returns every row and
                // the project and IsAccepted filters run in memory. Only issues of this project
                // that are not yet accepted are returned.
                var issues = dataContext.IssueWithOtherDatas.SqlQuery("dbo.GetAllIssueByProjectId", new object[] { }).Where(i => i.ProjectID == projectId && i.IsAccepted == false).Select(i => new IssueModel()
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


                // When nothing matches, an empty list is returned, not null.
                return issues;


            }
            catch (Exception e)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "IssueRepository/GetIssueByProjectID", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Issue By Project ID");
                throw e;
            }
        }

        /// <summary>
        /// Update IssueAccepted
        /// </summary>
        /// <param name="issueModel"></param>
        /// <returns></returns>
        public bool UpdateIssueAccepted(IList<IssueModel> issueModel)
        {
            try
            {
                // Each item is looked up and updated on its own; an empty list does nothing and
                // still returns true.
                foreach (IssueModel issueaccepted in issueModel)
                {
                    // An ID with no matching row leaves issue null, so the next line throws. The
                    // general handler then logs and rethrows it, and items earlier in the list
                    // have already gone through Update.
                    var issue = (from i in dataContext.Issues
                                 where i.IssueID == issueaccepted.IssueID
                                 select i).FirstOrDefault();
                    issue.IssueID = issueaccepted.IssueID;
                    issue.IsAccepted = true;
                    issue.UpdatedAt = DateTime.Now;
                    // The updating user comes from the current session, not from the passed
                    // models.
                    issue.UpdatedUser = SessionHelper.UserID;
                    Update(issue);
                }                
                // True is returned once every item has been processed.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string sErrorMessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    sErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sErrorMessage += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "IssueRepository/UpdateIssueAccepted", e.StackTrace.ToString(), e.Message.ToString(), sErrorMessage);
                throw e;
            }
            catch (Exception e)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "IssueRepository/UpdateIssueAccepted", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Update_FlexChartSetting Issue Accepted");
                throw e;
            }
        }


        /// <summary>
        /// Get All Realisation Time Sheet
        /// </summary>
        /// <returns></returns>
        public IList<RealisationWithOtherDataModel> GetAllRealisationTimeSheet()
        {
            try
            {
                List<RealisationWithOtherDataModel> lstRealisation = new List<RealisationWithOtherDataModel>();

                // The procedure's rows are mapped without TotalActualHours; that field is filled
                // by the loop below.
                lstRealisation = dataContext.RealisationWithOtherDatas.SqlQuery("dbo.GetAllRealisationTimeSheet", new object[] {}).Select
                (i => new RealisationWithOtherDataModel()
                {
                    ProjectID = i.ProjectID,
                    RelationName = i.RelationName,
                    ProjectName = i.ProjectName,
                    ProjectPhaseID = i.ProjectPhaseID,
                    ProjectPhaseName = i.ProjectPhaseName,
                    EstimateHours = i.EstimateHours,
                    RelationID = i.RelationID
                }).ToList();
                // ts holds the span of the record currently being summed.
                TimeSpan ts = TimeSpan.FromDays(0);
                // Declared once, outside the loop over rows, and reset to zero for each row.
                decimal TotalActualHours = 0;
                // TimeRecords is queried once per realisation row.
                foreach (var d in lstRealisation)
                {
                    TotalActualHours = 0;
                    // Records must match both the phase and the project of the row.
                    var timeRecord = dataContext.TimeRecords.Where(tr => tr.ProjectPhaseID == d.ProjectPhaseID && tr.ProjectID == d.ProjectID).
                        Select(tr => new TimeRecordModel
                    {                           
                        FromTime = tr.FromTime,
                        ToTime = tr.ToTime,
                        ProjectID = tr.ProjectID,
                        TimeRecordID = tr.TimeRecordID
                    }).ToList();

                    foreach (var tr in timeRecord)
                    {
                        // The span is ToTime minus FromTime, so a record whose end lies before its
                        // start yields a negative span and lowers the total.
                        tr.TotalHours = tr.ToTime - tr.FromTime;                     
                        ts = tr.TotalHours;
                        tr.TotalHours = ts;
                        var convert = Convert.ToString(ts);
                        // The full span in hours is counted, fractions included: 02:45:00 adds
                        // 2.75.
                        string[] words = convert.Split(':');

                        // Get Total Actual Hours
                        TotalActualHours = TotalActualHours + (decimal)ts.TotalHours;
                        // The running total is written after each record. For spans of 01:30 and
                        // 02:45 the row ends with 4.25. A row with no matching records never
                        // enters this loop and keeps the value set by the mapping.
                        d.TotalActualHours = TotalActualHours;
                       
                    }                   
                }
                // The filled list is returned through the IList interface.
                IList<RealisationWithOtherDataModel> realisationModel = lstRealisation;
               
                return realisationModel;

            }
            catch (Exception e)
            {
                // Logged like the other methods and rethrown, so a failure in the procedure or any
                // per-row query aborts the whole result.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "IssueRepository/GetAllRealisationTimeSheet", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Realisation Time Sheet");
                throw e;
            }
        }


        #endregion
    }
}
