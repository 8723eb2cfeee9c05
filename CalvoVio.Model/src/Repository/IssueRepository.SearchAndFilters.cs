/*
 * Runs the read queries behind issue lists, issue search and realisation timesheets, each through
 * a stored procedure called on the Entity Framework context dataContext. Each method first turns
 * placeholder inputs such as the literal text "null" into real nulls. It then passes its arguments
 * by position as @p0, @p1 and so on, and copies the returned rows into DTO models. The timesheet
 * method also adds hour totals from TimeRecords for each row and keeps one row per project phase,
 * while the issue methods filter, trim or rewrite their input around the call. Every method logs a
 * failure through ErrorLogHandling and then rethrows it.
 */
using System;
using CalvoVio.DAL;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using CalvoVio.ErrorHanddling;
using System.Data;
using System.Data.SqlClient;

namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository : BaseRepository<Issue, CalvoVioDBContext>, IIssueRepository
    {

        ///<Summary>
        ///Function for getting all realisation timesheet details
        /// </Summary>
        public IList<RealisationWithOtherDataModel> GetAllRealisationTimeSheetByParameters(string relationID, string projectID, string projectPhaseID, DateTime? fromDate, DateTime? toDate, bool sortOrder, string sortName, int pageNo, int pageCount)
        {
            // The variables below are declared once and reused on every pass of the loops, so each
            // one is reset or overwritten before it is read.
            List<RealisationWithOtherDataModel> lstRealisationWithOtherDataModel = new List<RealisationWithOtherDataModel>();
            decimal actualhour;
            List<TimeRecordModel> lsttimerecord;
            decimal Mintues;
            TimeSpan total;
            string d;
            string Hrs;
            string Min;
            try
            {
                // Only the exact text "null" is mapped to null here, so an empty string reaches
                // the procedure unchanged, unlike the empty-or-"null" checks in
                // GetAllIssueBySelectedProjectId.
                if (relationID == "null")
                { relationID = null; }
                if (projectID == "null")
                { projectID = null; }
                if (projectPhaseID == "null")
                { projectPhaseID = null; }
                if (sortName == "null")
                { sortName = null; }

                // The nine arguments bind in order to @p0 through @p8, so their order must match
                // the procedure's parameter list; paging by pageNo and pageCount happens inside
                // the procedure, before the grouping further down.
                IEnumerable<RealisationWithOtherData> lstrealisationwithotherData = dataContext.RealisationWithOtherDatas.SqlQuery("dbo.GetAllRealisationTimeSheet @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8", relationID, projectID, projectPhaseID, fromDate, toDate, sortOrder, sortName, pageNo, pageCount);

                // Copies each procedure row into a model; TotalActualHours is not copied here and
                // is filled in by the loop below.
                lstRealisationWithOtherDataModel = lstrealisationwithotherData.Select(i => new RealisationWithOtherDataModel()
                {
                    ProjectID = i.ProjectID,
                    RelationName = i.RelationName,
                    ProjectName = i.ProjectName,
                    ProjectPhaseID = i.ProjectPhaseID,
                    ProjectPhaseName = i.ProjectPhaseName,
                    EstimateHours = i.EstimateHours,
                    RelationID = i.RelationID,
                    BookingDate = i.BookingDate,
                    count = i.count
                }).ToList();

                // A separate TimeRecords query runs against the database for every row, so the
                // number of queries grows with the number of rows the procedure returns.
                foreach (RealisationWithOtherDataModel i in lstRealisationWithOtherDataModel)
                {
                    // Reset for each row so that its total covers only the time records for its
                    // own project and phase.
                    actualhour = 0;
                    // Matches time records on both ProjectPhaseID and ProjectID; BookingDate and
                    // count come from the outer row, not from the time record.
                    lsttimerecord = dataContext.TimeRecords.Where(tr => tr.ProjectPhaseID == (int?)i.ProjectPhaseID && tr.ProjectID == (int?)i.ProjectID).
                        Select(tr => new TimeRecordModel()
                        {
                            FromTime = tr.FromTime,
                            ToTime = tr.ToTime,
                            ProjectID = tr.ProjectID,
                            TimeRecordID = tr.TimeRecordID,
                            BookingDate = i.BookingDate,
                            count = i.count
                        }).ToList();
                    foreach (TimeRecordModel timerecord in lsttimerecord)
                    {
                        Mintues = 0;
                        // The difference is a TimeSpan, whose text form for a span under one day
                        // is hh:mm:ss, for example 02:30:00.
                        total = timerecord.ToTime - timerecord.FromTime;
                        d = total.ToString();
                        if (d != "")
                        {
                            // For "02:30:00", IndexOf(':') is 2, so Hrs becomes "02".
                            Hrs = d.Substring(0, d.IndexOf(':')); // Extract the hours and minutes separately.
                            // The second Substring argument is a length, not an end index; reusing
                            // IndexOf(':') as that length takes two characters from index 3, so
                            // "02:30:00" gives "30".
                            Min = d.Substring(3, d.IndexOf(':'));
                            // Only quarter-hour minute values count: any other minute text leaves
                            // Mintues at 0, so 01:20:00 adds 1 hour and 02:45:00 adds 2.75.
                            if (Min == "15")
                            {
                                Mintues = Convert.ToDecimal(0.25); // Convert the minutes to a decimal fraction of an hour
                            }
                            else if (Min == "30")
                            {
                                Mintues = Convert.ToDecimal(0.50);
                            }
                            else if (Min == "45")
                            {
                                Mintues = Convert.ToDecimal(0.75);
                            }
                            // Trace: records of 02:30:00 and 01:15:00 give 0 + 2 + 0.50 + 1 + 0.25
                            // = 3.75 for this row.
                            actualhour = actualhour + Convert.ToDecimal(Hrs) + Mintues; // Actual time calculation
                        }
                    }


                    i.TotalActualHours = actualhour;
                }
                // Rows that share a ProjectPhaseID collapse to the first one in procedure order,
                // and the survivors are then sorted by phase name; because this runs after the
                // procedure has paged, a page can return fewer rows than pageCount.
                lstRealisationWithOtherDataModel = lstRealisationWithOtherDataModel.GroupBy(p => p.ProjectPhaseID).Select(x => x.First()).OrderBy(p => p.ProjectPhaseName).ToList();
                return lstRealisationWithOtherDataModel;
            }
            catch (Exception e)
            {
                // The stack trace and message are logged before the rethrow, so the caller still
                // receives the failure.
                ErrorLogHandling errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "IssueRepository/GetAllRealisationTimeSheet", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Realisation Time Sheet");
                throw e;
            }
        }

        ///<Summary>
        ///Function for getting all issue details based on selected project id
        /// </Summary>
        public IList<IssueModel> GetAllIssueBySelectedProjectId(bool isFinalStatus, string projectId, string projectpriorityId, string projectcategoryId, string assignedtoId,
             string subscriptionId, string statusId, string relationId, string createdById, bool allissue, DateTime? Stdate,
               DateTime? Etdate, string issueName, bool sortOrder, string sortName, int pageNo, int pageSizeCount, string releaseId)
        {
            List<IssueModel> lstIssue = new List<IssueModel>();
            try
            {

                if (isFinalStatus == false)
                {
                    isFinalStatus = false;
                }
                // Each optional ID arrives as a string; both an empty value and the literal "null"
                // become null, so an unused filter is passed as null.
                if (string.IsNullOrEmpty(projectId) || projectId == "null")
                {
                    projectId = null;
                }
                if (string.IsNullOrEmpty(projectpriorityId) || projectpriorityId == "null")
                {
                    projectpriorityId = null;
                }
                if (string.IsNullOrEmpty(projectcategoryId) || projectcategoryId == "null")
                {
                    projectcategoryId = null;
                }
                if (string.IsNullOrEmpty(assignedtoId) || assignedtoId == "null")
                {
                    assignedtoId = null;
                }
                if (string.IsNullOrEmpty(statusId) || statusId == "null")
                {
                    statusId = null;
                }
                if (string.IsNullOrEmpty(relationId) || relationId == "null")
                {
                    relationId = null;
                }
                if (string.IsNullOrEmpty(createdById) || createdById == "null")
                {
                    createdById = null;
                }
                // DateTime.MinValue counts as no date and becomes null, like the ID filters;
                // issueName gets no such check and is passed exactly as given.
                if (Stdate == DateTime.MinValue)
                {
                    Stdate = null;
                }
                if (Etdate == DateTime.MinValue)
                {
                    Etdate = null;
                }
                if (string.IsNullOrEmpty(subscriptionId) || subscriptionId == "null")
                { subscriptionId = null; }
                if (string.IsNullOrEmpty(releaseId) || releaseId == "null")
                { releaseId = null; }
                // Trailing commas are removed, so "IssueName," becomes "IssueName"; a null
                // sortName goes through as null.
                if (sortName != null)
                {
                    sortName = sortName.TrimEnd(',');
                }

                // Both branches call the same procedure with the same seventeen arguments bound in
                // order to @p0 through @p16; the only difference is the user filter in the else
                // branch.
                if (allissue == true)
                {
                    IEnumerable<IssueModel> lstissuesel1 = dataContext.Database.SqlQuery<IssueModel>("dbo.GetAllIssueBySelectedData @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16", isFinalStatus, projectId, projectpriorityId, projectcategoryId, assignedtoId, subscriptionId, statusId, relationId, createdById, Stdate, Etdate, issueName, sortOrder, sortName, pageNo, pageSizeCount, releaseId);

                    // Builds a new IssueModel for each returned row and copies over the listed
                    // properties.
                    lstIssue = lstissuesel1.Select(i => new IssueModel()
                    {
                        IssueID = i.IssueID,
                        ProjectCategoryID = i.ProjectCategoryID,
                        IssueName = i.IssueName,
                        ProjectID = i.ProjectID,
                        ProjectPhaseID = i.ProjectPhaseID,
                        ProjectPriorityID = i.ProjectPriorityID,
                        UserID = i.UserID,
                        StatusName = i.StatusName,
                        StatusID = i.StatusID,
                        IsFinal = i.IsFinal,
                        Hours = i.Hours,
                        IssueDescription = i.IssueDescription,
                        AssignUserName = i.AssignUserName,
                        ProjectCategoryName = i.ProjectCategoryName,
                        ProjectName = i.ProjectName,
                        ProjectPhaseName = i.ProjectPhaseName,
                        ProjectPriorityName = i.ProjectPriorityName,
                        CreatedBy = i.CreatedBy,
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
                        count = i.count,
                        CoverTypeID = i.CoverTypeID,
                        CoverTypeName = i.CoverTypeName
                    }).ToList();
                    return lstIssue;
                }
                else
                {
                    // This Where runs in memory on the procedure's result and keeps only rows
                    // whose UserID equals SessionHelper.UserID; because the procedure has already
                    // paged, a page can hold fewer than pageSizeCount rows.
                    IEnumerable<IssueModel> lstissuesel = dataContext.Database.SqlQuery<IssueModel>("dbo.GetAllIssueBySelectedData @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16", isFinalStatus, projectId, projectpriorityId, projectcategoryId, assignedtoId, subscriptionId, statusId, relationId, createdById, Stdate, Etdate, issueName, sortOrder, sortName, pageNo, pageSizeCount, releaseId).Where(i => i.UserID == SessionHelper.UserID);

                    // Uses the same property copy as the all-issues branch, applied only to the
                    // rows that passed the user filter.
                    lstIssue = lstissuesel.Select(i => new IssueModel()
                    {
                        IssueID = i.IssueID,
                        ProjectCategoryID = i.ProjectCategoryID,
                        IssueName = i.IssueName,
                        ProjectID = i.ProjectID,
                        ProjectPhaseID = i.ProjectPhaseID,
                        ProjectPriorityID = i.ProjectPriorityID,
                        UserID = i.UserID,
                        StatusName = i.StatusName,
                        StatusID = i.StatusID,
                        IsFinal = i.IsFinal,
                        Hours = i.Hours,
                        IssueDescription = i.IssueDescription,
                        AssignUserName = i.AssignUserName,
                        ProjectCategoryName = i.ProjectCategoryName,
                        ProjectName = i.ProjectName,
                        ProjectPhaseName = i.ProjectPhaseName,
                        ProjectPriorityName = i.ProjectPriorityName,
                        CreatedBy = i.CreatedBy,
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
                        count = i.count,
                        CoverTypeID = i.CoverTypeID,
                        CoverTypeName = i.CoverTypeName
                    }).ToList();
                    return lstIssue;
                }
            }
            catch (Exception e)
            {
                // Logs the stack trace and message, then rethrows so the caller still sees the
                // failure.
                ErrorLogHandling errorLogObj = new ErrorLogHandling();
                errorLogObj.SaveError("", "System", "IssueRepository/GetAllIssueBySelectedProjectId", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Issue By Selected Project Id");
                throw e;
            }

        }

        ///<Summary>
        ///Function for getting all issue details based on logedin user
        /// </Summary>
        public IList<IssueModel> GetAllIssueByUser(int userId)
        {
            List<IssueModel> lstIssue = new List<IssueModel>();
            try
            {

                // userId is the only procedure argument, bound to @p0, and the rows map through
                // the GetAllIssueByUsers entity set.
                IEnumerable<GetAllIssueByUser> lstissuesel = dataContext.GetAllIssueByUsers.SqlQuery("dbo.GetAllIssueForFinalOrSuccesfull @p0", userId);

                // Only IssueID and IssueName are kept, sorted by name in memory; every other model
                // property stays at its default value.
                lstIssue = lstissuesel.Select(i => new IssueModel()
                {
                    IssueID = i.IssueID,
                    IssueName = i.IssueName

                }).OrderBy(i => i.IssueName).ToList();
                return lstIssue;

            }
            catch (Exception e)
            {
                ErrorLogHandling errorLogObj = new ErrorLogHandling();
                // Logs the failure under this method's name before rethrowing it.
                errorLogObj.SaveError("", "System", "IssueRepository/GetAllIssueByUser", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get All Issue By User");
                throw e;
            }

        }
        ///<Summary>
        ///Function for getting search issue details
        /// </Summary>
        public IList<IssueModel> GetSearchIssueDetails(string searchString, int pageNo, int pageSizeCount, bool sortOrder, string sortName)
        {

             int filter;
            string subStr;
            try
            {

                // filter is sent as the sixth procedure argument: it is 0 by default and 1 when
                // the input starts with '#'.
                filter = 0;
                if (!string.IsNullOrEmpty(searchString) && searchString != "null")
                {
                    // The input has at least one character here, so taking the first character
                    // cannot go out of range.
                    subStr = searchString.Substring(0, 1);
                    if (subStr == "#")
                    {
                        filter = 1;
                        // TrimStart removes every leading '#', so "##12" becomes "12" with filter
                        // set to 1.
                        searchString = searchString.TrimStart('#');
                    }
                }
                else
                { searchString = null; }
                // Covers input made only of '#' characters: trimming leaves an empty string, which
                // becomes null here.
                if (string.IsNullOrEmpty(searchString) || searchString == "null")
                { searchString = null; }

                if (searchString != null)
                {
                    // Spaces and the listed punctuation become commas, so "login page(v2)" becomes
                    // "login,page,v2,"; the comma-for-comma replace changes nothing, and
                    // characters such as '-', '_' and a '#' that is not leading are kept.
                    searchString = searchString.Replace(' ', ',').Replace(',', ',').Replace('.', ',').Replace('<', ',').Replace('>', ',').Replace('|', ',').Replace('(', ',').Replace(')', ',').Replace('{', ',').Replace('}', ',').Replace('[', ',').Replace(']', ',').Replace('@', ',').Replace('$', ',').Replace('%', ',').Replace('&', ',').Replace(';', ',').Replace(':', ',').Replace('?', ',').Replace('/', ',').Replace('"', ',');
                }
                List<IssueModel> lstissue = new List<IssueModel>();

                // The six arguments bind in order to @p0 through @p5; sortName is passed as given,
                // without the "null" or trailing-comma handling used in
                // GetAllIssueBySelectedProjectId.
                IEnumerable<IssueModel> lstissuesel = dataContext.Database.SqlQuery<IssueModel>("dbo.GetSearchIssue @p0,@p1,@p2,@p3,@p4,@p5", searchString, pageNo, pageSizeCount, sortOrder, sortName, filter);

                // Distinct compares the freshly built models using IssueModel's own equality, and
                // the final ToList produces the returned list.
                lstissue = lstissuesel.Select(i => new IssueModel()
                {
                    IssueID = i.IssueID,
                    ProjectCategoryID = i.ProjectCategoryID,
                    IssueName = i.IssueName,
                    ProjectID = i.ProjectID,
                    ProjectPhaseID = i.ProjectPhaseID,
                    ProjectPriorityID = i.ProjectPriorityID,
                    UserID = i.UserID,
                    StatusName = i.StatusName,
                    StatusID = i.StatusID,
                    IsFinal = i.IsFinal,
                    Hours = i.Hours,
                    IssueDescription = i.IssueDescription,
                    AssignUserName = i.AssignUserName,
                    ProjectCategoryName = i.ProjectCategoryName,
                    ProjectName = i.ProjectName,
                    ProjectPhaseName = i.ProjectPhaseName,
                    ProjectPriorityName = i.ProjectPriorityName,
                    CreatedBy = i.CreatedBy,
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
                    count = i.count,
                    CoverTypeID = i.CoverTypeID,
                    CoverTypeName = i.CoverTypeName
                }).ToList().Distinct().ToList();
                return lstissue;
            }
            catch (Exception e)
            {
                ErrorLogHandling errorLogObj = new ErrorLogHandling();
                // Logs the stack trace and message under this method's name; the exception is then
                // rethrown to the caller.
                errorLogObj.SaveError("", "System", "IssueRepository/GetSearchIssueDetails", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Search Issue Details");
                throw e;
            }
        }
    }
}
