/*
 * Fills out a grouped issue board and applies board edits to issues. getUnSelectedIssueList
 * receives the columns already built, each keyed by KeyId. For the chosen grouping (priority,
 * category, status, assignee or phase) it works out which candidate values still lack a column and
 * appends an empty one for each. UpdateIssueFromBoard moves an issue into a status flagged active,
 * issue-tracker, successful and final. UpdateIssueFromDragAndDrop writes a target column's key
 * into the issue field that matches the grouping. All three methods log any exception through
 * ErrorLogHandling and rethrow it, and both update methods stamp the time and session user before
 * saving through Update.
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
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Web.Hosting;
using OfficeOpenXml;

namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository : BaseRepository<Issue, CalvoVio.DAL.CalvoVioDBContext>, IIssueRepository
    {
        /// <summary>
        /// Returns the same list instance it was given, with one empty column appended for each
        /// candidate key of the grouping that no existing column already has. Only the filter
        /// string for the active grouping is read, and projectId is used only by groupings 4 and 5.
        /// Any groupColumnId outside 1–5 returns the list unchanged.
        /// </summary>
        public IList<TrelloIssueModel> getUnSelectedIssueList(IList<TrelloIssueModel> trelloIssueModelList, int groupColumnId, string projectpriorityId, string projectcategoryId, string assignedtoId, string statusId, string projectId)
        {
            try
            {
                // Grouping 1 is project priority. The category, status and assignee branches below
                // follow the same shape: build candidates, subtract existing keys, sort by name,
                // append.
                if (groupColumnId == 1)
                {
                    IList<ProjectPrioritie> projectPriorityList = new List<ProjectPrioritie>();
                    string[] projectpriorityIdArr = new string[] { };
                    // A null, empty or literal "undefined" filter falls to the else branch, which
                    // uses every active priority as a candidate.
                    if (projectpriorityId != null && projectpriorityId != "" && projectpriorityId != "undefined")
                    {
                        // A filter that is exactly "9999" gives the same candidate set as no
                        // filter at all.
                        if (projectpriorityId == "9999")
                        {
                            projectPriorityList = dataContext.ProjectPriorities.Where(pp => pp.IsActive == true).ToList();
                        }
                        else
                        {
                            // Stripping the trailing comma keeps Split from producing an empty
                            // final entry, which Convert.ToInt32 would reject with a
                            // FormatException. For example, "3,5," becomes "3,5" and then
                            // ["3","5"]. Any other non-numeric entry still throws, and the catch
                            // block logs and rethrows it.
                            projectpriorityId = projectpriorityId.TrimEnd(',');
                            projectpriorityIdArr = projectpriorityId.Split(',');
                            foreach (var item in projectpriorityIdArr)
                            {
                                // Inside a list, the values 9999, 9998 and 9997 are skipped rather
                                // than parsed, so "9999,4" yields only priority 4. Explicitly
                                // listed IDs are not filtered by IsActive. Each ID costs one name
                                // query, and an ID with no matching row keeps a null name.
                                if (item != "9999" && item != "9998" && item != "9997")
                                {
                                    ProjectPrioritie projectPriorityinfo = new ProjectPrioritie();
                                    int newProjectPriorityId = Convert.ToInt32(item);
                                    projectPriorityinfo.ProjectPriorityID = newProjectPriorityId;
                                    projectPriorityinfo.ProjectPriorityName = dataContext.ProjectPriorities.Where(p => p.ProjectPriorityID == newProjectPriorityId).Select(p => p.ProjectPriorityName).FirstOrDefault();
                                    projectPriorityList.Add(projectPriorityinfo);
                                }
                            }
                        }
                    }
                    else
                    {
                        projectPriorityList = dataContext.ProjectPriorities.Where(pp => pp.IsActive == true).ToList();
                    }
                    // Holds the keys of columns already present, whatever their GroupColumnId, for
                    // constant-time lookups. For example, existing keys {2} and candidates {1,2,3}
                    // add columns for 1 and 3 only.
                    var diffProjectPriorityIds = new HashSet<int>(trelloIssueModelList.Select(s => s.KeyId));
                    var diffProjectPriorityInfoList = projectPriorityList.Where(m => !diffProjectPriorityIds.Contains(m.ProjectPriorityID)).ToList();
                    // Only the newly added columns are sorted by name, and they follow the
                    // existing ones. A null name sorts ahead of any text under the default string
                    // comparer.
                    diffProjectPriorityInfoList = diffProjectPriorityInfoList.OrderBy(pp => pp.ProjectPriorityName).ToList();

                    foreach (var projectPriorityData in diffProjectPriorityInfoList)
                    {
                        // Each placeholder column has an empty issue list, a zero count and the
                        // current groupColumnId, so a later drop onto it can be routed by
                        // UpdateIssueFromDragAndDrop.
                        TrelloIssueModel trelloIssueModeldata = new TrelloIssueModel();
                        trelloIssueModeldata.KeyId = projectPriorityData.ProjectPriorityID;
                        trelloIssueModeldata.KeyValue = projectPriorityData.ProjectPriorityName;
                        trelloIssueModeldata.IssueList = new List<IssueModel>();
                        trelloIssueModeldata.TotalCount = 0;
                        trelloIssueModeldata.GroupColumnId = groupColumnId;
                        trelloIssueModelList.Add(trelloIssueModeldata);
                    }
                }
                else if (groupColumnId == 2)
                {
                    // Grouping 2 is project category. It uses the same filter rules as priorities,
                    // with candidates taken from active categories.
                    IList<ProjectCategorie> projectCategorieList = new List<ProjectCategorie>();
                    string[] projectcategoryIdArr = new string[] { };
                    if (projectcategoryId != null && projectcategoryId != "" && projectcategoryId != "undefined")
                    {
                        if (projectcategoryId == "9999")
                        {
                            projectCategorieList = dataContext.ProjectCategories.Where(pp => pp.IsActive == true).ToList();
                        }
                        else
                        {
                            projectcategoryId = projectcategoryId.TrimEnd(',');
                            projectcategoryIdArr = projectcategoryId.Split(',');
                            foreach (var item in projectcategoryIdArr)
                            {
                                if (item != "9999" && item != "9998" && item != "9997")
                                {
                                    ProjectCategorie projectCategoryinfo = new ProjectCategorie();
                                    int newProjectCategoryId = Convert.ToInt32(item);
                                    projectCategoryinfo.ProjectCategoryID = newProjectCategoryId;
                                    projectCategoryinfo.ProjectCategoryName = dataContext.ProjectCategories.Where(p => p.ProjectCategoryID == newProjectCategoryId).Select(p => p.ProjectCategoryName).FirstOrDefault();
                                    projectCategorieList.Add(projectCategoryinfo);
                                }
                            }
                        }
                    }
                    else
                    {
                        projectCategorieList = dataContext.ProjectCategories.Where(pp => pp.IsActive == true).ToList();
                    }
                    // The category branch reads the same combined key set, so an existing column
                    // of any grouping with a matching key suppresses a category column.
                    var diffProjectCategoryIds = new HashSet<int>(trelloIssueModelList.Select(s => s.KeyId));
                    var diffProjectCategoryInfoList = projectCategorieList.Where(m => !diffProjectCategoryIds.Contains(m.ProjectCategoryID)).ToList();
                    diffProjectCategoryInfoList = diffProjectCategoryInfoList.OrderBy(pc => pc.ProjectCategoryName).ToList();

                    foreach (var projectCategoryData in diffProjectCategoryInfoList)
                    {
                        TrelloIssueModel trelloIssueModeldata = new TrelloIssueModel();
                        trelloIssueModeldata.KeyId = projectCategoryData.ProjectCategoryID;
                        trelloIssueModeldata.KeyValue = projectCategoryData.ProjectCategoryName;
                        trelloIssueModeldata.IssueList = new List<IssueModel>();
                        trelloIssueModeldata.TotalCount = 0;
                        trelloIssueModeldata.GroupColumnId = groupColumnId;
                        trelloIssueModelList.Add(trelloIssueModeldata);
                    }
                }
                else if (groupColumnId == 3)
                {
                    // Grouping 3 is status. The default candidates are limited to statuses that
                    // are both active and flagged for the issue tracker.
                    IList<Status> statusList = new List<Status>();
                    string[] statusIdArr = new string[] { };
                    if (statusId != null && statusId != "" && statusId != "undefined")
                    {
                        if (statusId == "9999")
                        {
                            statusList = dataContext.Status.Where(s => s.ModuleIssueTracker == true && s.IsActive == true).ToList();
                        }
                        else
                        {
                            statusId = statusId.TrimEnd(',');
                            statusIdArr = statusId.Split(',');
                            foreach (var item in statusIdArr)
                            {
                                if (item != "9999" && item != "9998" && item != "9997")
                                {
                                    // Listed status IDs are taken as given, without checking the
                                    // issue-tracker or active flags. Only Id and Name are filled.
                                    Status statusinfo = new Status();
                                    int newStatusId = Convert.ToInt32(item);
                                    statusinfo.Id = newStatusId;
                                    statusinfo.Name = dataContext.Status.Where(st => st.Id == newStatusId).Select(st => st.Name).FirstOrDefault();
                                    statusList.Add(statusinfo);
                                }
                            }
                        }
                    }
                    else
                    {
                        statusList = dataContext.Status.Where(s => s.ModuleIssueTracker == true && s.IsActive == true).ToList();
                    }
                    var diffStatusIds = new HashSet<int>(trelloIssueModelList.Select(s => s.KeyId));
                    var diffStatusInfoList = statusList.Where(m => !diffStatusIds.Contains(m.Id)).ToList();
                    diffStatusInfoList = diffStatusInfoList.OrderBy(s => s.Name).ToList();

                    foreach (var statData in diffStatusInfoList)
                    {
                        TrelloIssueModel trelloIssueModeldata = new TrelloIssueModel();
                        trelloIssueModeldata.KeyId = statData.Id;
                        trelloIssueModeldata.KeyValue = statData.Name;
                        trelloIssueModeldata.IssueList = new List<IssueModel>();
                        trelloIssueModeldata.TotalCount = 0;
                        trelloIssueModeldata.GroupColumnId = groupColumnId;
                        trelloIssueModelList.Add(trelloIssueModeldata);
                    }
                }
                else if (groupColumnId == 4)
                {
                    // Grouping 4 is assignee. The full candidate set comes from the stored
                    // procedure dbo.GetAllProjectAssignUserList, with projectId bound as its
                    // single parameter and result columns mapped onto User by name.
                    IList<User> projectAssignUserList = new List<User>();
                    string[] projectAssignUserIdArr = new string[] { };
                    if (assignedtoId != null && assignedtoId != "" && assignedtoId != "undefined")
                    {
                        if (assignedtoId == "9999")
                        {
                            // The "9999" filter and the no-filter case both call the same
                            // procedure, so each gives the same project-scoped user set.
                            projectAssignUserList = dataContext.Database.SqlQuery<User>(@"dbo.GetAllProjectAssignUserList @p0", projectId).ToList();
                        }
                        else
                        {
                            assignedtoId = assignedtoId.TrimEnd(',');
                            projectAssignUserIdArr = assignedtoId.Split(',');
                            foreach (var item in projectAssignUserIdArr)
                            {
                                if (item != "9999" && item != "9998" && item != "9997")
                                {
                                    User projectAssignUserInfo = new User();
                                    int newProjectAssignUserId = Convert.ToInt32(item);
                                    projectAssignUserInfo.UserID = newProjectAssignUserId;
                                    // Listed user IDs take their DisplayName from the Users table
                                    // rather than from the procedure, so they are not limited to
                                    // the project.
                                    projectAssignUserInfo.DisplayName = dataContext.Users.Where(p => p.UserID == newProjectAssignUserId).Select(p => p.DisplayName).FirstOrDefault();
                                    projectAssignUserList.Add(projectAssignUserInfo);
                                }
                            }
                        }
                    }
                    else
                    {
                        projectAssignUserList = dataContext.Database.SqlQuery<User>(@"dbo.GetAllProjectAssignUserList @p0", projectId).ToList();
                    }
                    var difProjectAssignUserIds = new HashSet<int>(trelloIssueModelList.Select(s => s.KeyId));
                    // Candidates are compared by UserID against the existing column keys.
                    var difProjectAssignUserInfoList = projectAssignUserList.Where(m => !difProjectAssignUserIds.Contains(m.UserID)).ToList();
                    difProjectAssignUserInfoList = difProjectAssignUserInfoList.OrderBy(u => u.DisplayName).ToList();

                    foreach (var projectAssignUserData in difProjectAssignUserInfoList)
                    {
                        TrelloIssueModel trelloIssueModeldata = new TrelloIssueModel();
                        trelloIssueModeldata.KeyId = projectAssignUserData.UserID;
                        trelloIssueModeldata.KeyValue = projectAssignUserData.DisplayName;
                        trelloIssueModeldata.IssueList = new List<IssueModel>();
                        trelloIssueModeldata.TotalCount = 0;
                        trelloIssueModeldata.GroupColumnId = groupColumnId;
                        trelloIssueModelList.Add(trelloIssueModeldata);
                    }
                }
                else if (groupColumnId == 5)
                {
                    // Grouping 5 is project phase. It takes no filter string: candidates always
                    // come from dbo.GetAllProjectPhaseList for projectId.
                    IList<ProjectPhase> projectPhaseList = new List<ProjectPhase>();
                    projectPhaseList = dataContext.Database.SqlQuery<ProjectPhase>(@"dbo.GetAllProjectPhaseList @p0", projectId).ToList();

                    var difProjectPhaseIds = new HashSet<int>(trelloIssueModelList.Select(s => s.KeyId));
                    var difProjectPhaseInfoList = projectPhaseList.Where(m => !difProjectPhaseIds.Contains(m.ProjectPhaseID)).ToList();
                    difProjectPhaseInfoList = difProjectPhaseInfoList.OrderBy(pp => pp.ProjectPhaseName).ToList();

                    foreach (var projectPhaseData in difProjectPhaseInfoList)
                    {
                        TrelloIssueModel trelloIssueModeldata = new TrelloIssueModel();
                        trelloIssueModeldata.KeyId = projectPhaseData.ProjectPhaseID;
                        trelloIssueModeldata.KeyValue = projectPhaseData.ProjectPhaseName;
                        trelloIssueModeldata.IssueList = new List<IssueModel>();
                        trelloIssueModeldata.TotalCount = 0;
                        trelloIssueModeldata.GroupColumnId = groupColumnId;
                        trelloIssueModelList.Add(trelloIssueModeldata);
                    }
                }
                // The caller's list is mutated in place and also returned.
                return trelloIssueModelList;
            }
            catch (Exception ex)
            {
                // The error is recorded under the system user with this method's path, then
                // rethrown so the caller still sees the failure.
                ErrorLogHandling _errorlog = new ErrorLogHandling();
                _errorlog.SaveError("", "System", "IssueRepository/getUnSelectedIssueList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at getUnSelectedIssueList");
                throw ex;
            }
        }

        /// <summary>
        /// Closes an issue from the board. It picks the first status that is active, issue-tracker,
        /// successful and final. With no ordering, the database decides which one wins when several
        /// qualify. If no such status exists, the method returns false and leaves the issue
        /// untouched.
        /// </summary>
        public bool UpdateIssueFromBoard(int issueId)
        {
            try
            {
                bool updateStatus = false;
                // The status lookup happens before the issue is loaded, so a missing status skips
                // the issue query entirely.
                Status status = dataContext.Status.Where(s => s.IsActive == true && s.ModuleIssueTracker == true && s.IsSuccesful == true && s.IsFinal == true).FirstOrDefault();
                if (status != null)
                {
                    Issue issueDetails = dataContext.Issues.Where(i => i.IssueID == issueId).FirstOrDefault();
                    issueDetails.StatusID = status.Id;
                    // The timestamp uses local server time, and the editor comes from the session.
                    issueDetails.UpdatedAt = System.DateTime.Now;
                    issueDetails.UpdatedUser = SessionHelper.UserID;
                    // Update, from the base repository, persists the change. True is returned only
                    // after it completes without throwing.
                    Update(issueDetails);
                    updateStatus = true;
                }
                return updateStatus;
            }
            catch (Exception ex)
            {
                // The error is logged with this method's path and then rethrown.
                ErrorLogHandling _errorlog = new ErrorLogHandling();
                _errorlog.SaveError("", "System", "IssueRepository/UpdateIssueFromBoard", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateIssueFromBoard");
                throw ex;
            }
        }

        /// <summary>
        /// id is the key of the target column, and groupColumnId picks which issue field receives
        /// it. This matches the KeyId and GroupColumnId pair that getUnSelectedIssueList puts on
        /// each column. The method returns false when no issue has the given issueId.
        /// </summary>
        public bool UpdateIssueFromDragAndDrop(int id, int issueId, int groupColumnId)
        {
            try
            {
                bool updateStatus = false;
                Issue issueDetails = dataContext.Issues.Where(i => i.IssueID == issueId).FirstOrDefault();
                if (issueDetails != null)
                {
                    // The same 1–5 numbering as getUnSelectedIssueList: priority, category,
                    // status, assignee, phase. The key is written without checking that it exists
                    // in the related table.
                    if (groupColumnId == 1)
                    {
                        issueDetails.ProjectPriorityID = id;
                    }
                    else if (groupColumnId == 2)
                    {
                        issueDetails.ProjectCategoryID = id;
                    }
                    else if (groupColumnId == 3)
                    {
                        issueDetails.StatusID = id;
                    }
                    else if (groupColumnId == 4)
                    {
                        // For the assignee grouping, a key of 0 clears the assignment by storing
                        // null. Any other value is stored as the user ID.
                        if (id == 0)
                        {
                            issueDetails.UserID = null;
                        }
                        else
                        {
                            issueDetails.UserID = id;
                        }
                    }
                    else if (groupColumnId == 5)
                    {
                        issueDetails.ProjectPhaseID = id;
                    }
                    // These lines run for every found issue, including a groupColumnId outside
                    // 1–5. In that case no field changes, but the timestamp and editor are still
                    // rewritten and true is returned.
                    issueDetails.UpdatedAt = System.DateTime.Now;
                    issueDetails.UpdatedUser = SessionHelper.UserID;
                    Update(issueDetails);
                    updateStatus = true;
                }
                return updateStatus;
            }
            catch (Exception ex)
            {
                // The error is logged with this method's path and then rethrown, so a failed drop
                // surfaces to the caller.
                ErrorLogHandling _errorlog = new ErrorLogHandling();
                _errorlog.SaveError("", "System", "IssueRepository/UpdateIssueFromDragAndDrop", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateIssueFromDragAndDrop");
                throw ex;
            }
        }
    }
}
