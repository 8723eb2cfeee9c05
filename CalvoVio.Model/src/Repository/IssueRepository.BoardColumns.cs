/*
 * Builds the columns of an issue board from the stored procedure dbo.GetAllIssueBySelectedData.
 * Filter strings that are "" or "null", and dates equal to DateTime.MinValue, are first turned
 * into null. The procedure's rows are then copied into IssueModel objects and grouped by one field
 * picked by groupColumnId. Each group becomes a TrelloIssueModel that carries a key id, a display
 * name, a row count and the issues themselves. When allissue is false, only rows assigned to
 * SessionHelper.UserID are kept. The column list passes through getUnSelectedIssueList before it
 * is returned, and any exception is logged and turns into an empty list.
 */
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Common;
using System.Runtime.Caching;

namespace CalvoVio.Model.Repository
{
    public partial class IssueRepository : BaseRepository<CalvoVio.DAL.Entity.Issue, CalvoVioDBContext>, IIssueRepository
    {
        /// <summary>
        /// groupColumnId picks the grouping field: 1 is priority, 2 is category, 3 is status, 4 is
        /// assigned user and 5 is phase. Any other value leaves allIssiesGrouped empty, so no
        /// columns are built and getUnSelectedIssueList receives an empty list. The two main
        /// branches differ only in the per-user filter and in whether GroupColumnId is set.
        /// </summary>
        public IList<TrelloIssueModel> GetAllIssueByColumnGroupList(bool isFinalStatus, string projectId, string projectpriorityId, string projectcategoryId, string assignedtoId, string subscriptionId, string statusId, string relationId, string createdById, bool allissue, DateTime? startDate, DateTime? endDate, string issueName, bool sortOrder, string sortName, int pageNo, int pageSizeCount, int groupColumnId, string releaseId)
        {
            try
            {
                IList<List<IssueModel>> allIssiesGrouped = new List<List<IssueModel>>();
                IList<TrelloIssueModel> TrelloColumnGroup = new List<TrelloIssueModel>();
                if (!isFinalStatus)
                {
                    isFinalStatus = false;
                }
                // The literal text "null" is handled the same as an empty string, so either one
                // reaches the procedure as a null argument rather than as a text value.
                if (projectId == "" || projectId == "null")
                {
                    projectId = null;
                }
                if (projectpriorityId == "" || projectpriorityId == "null")
                {
                    projectpriorityId = null;
                }
                if (projectcategoryId == "" || projectcategoryId == "null")
                {
                    projectcategoryId = null;
                }
                if (assignedtoId == "" || assignedtoId == "null")
                {
                    assignedtoId = null;
                }
                if (statusId == "" || statusId == "null")
                {
                    statusId = null;
                }
                if (relationId == "" || relationId == "null")
                {
                    relationId = null;
                }
                if (createdById == "" || createdById == "null")
                {
                    createdById = null;
                }
                // DateTime.MinValue counts as "no date", so a non-null but default date is sent as
                // null in the same way as an absent one.
                if (startDate == DateTime.MinValue)
                {
                    startDate = null;
                }
                if (endDate == DateTime.MinValue)
                {
                    endDate = null;
                }
                // subscriptionId and releaseId are normalized here for the procedure only; neither
                // is passed to getUnSelectedIssueList afterwards.
                if (subscriptionId == "" || subscriptionId == "null")
                {
                    subscriptionId = null;
                }
                if (releaseId == "" || releaseId == "null")
                {
                    releaseId = null;
                }

                // allissue true keeps every row the procedure returns. False keeps only the
                // current user's rows, and that filter runs in memory on the already returned
                // result set.
                if (allissue)
                {
                    // Parameters are positional, so the 17 arguments must stay in the same order
                    // as @p0 through @p16 and as the procedure's own parameter list. ToList runs
                    // the query once here. Any new IssueModel field has to be copied in this
                    // projection and again in the one in the else branch.
                    var queryResult = dataContext.Database.SqlQuery<IssueModel>("dbo.GetAllIssueBySelectedData @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16",
                          isFinalStatus, projectId, projectpriorityId, projectcategoryId, assignedtoId, subscriptionId, statusId, relationId, createdById, startDate, endDate, issueName, sortOrder, sortName, pageNo, pageSizeCount, releaseId).Select(i => new IssueModel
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
                              AssignUserName = i.AssignUserName,
                              ProjectCategoryName = i.ProjectCategoryName,
                              ProjectName = i.ProjectName,
                              ProjectPhaseName = i.ProjectPhaseName,
                              ProjectPriorityName = i.ProjectPriorityName,
                              CreatedBy = i.CreatedBy,
                              IsAccepted = i.IsAccepted,
                              TotalActualHours = i.TotalActualHours,
                              RelationID = i.RelationID,
                              RelationName = i.RelationName,
                              ApplicationVersion = i.ApplicationVersion,
                              DueDate = i.DueDate,
                              count = i.count,
                              CoverTypeID = i.CoverTypeID,
                              CoverTypeName = i.CoverTypeName,
                              CommentCount = i.CommentCount,
                              AttachmentCount = i.AttachmentCount,
                              StatusColor = i.StatusColor,
                              ProjectCategoryColor = i.ProjectCategoryColor,
                              ProjectPriorityColor = i.ProjectPriorityColor,
                              DueDateColor = i.DueDateColor,
                              IssueStatus = i.IssueStatus,
                              IssueSubscriptionCount = i.IssueSubscriptionCount,
                              FinalStatusColor=i.FinalStatusColor
                          }).ToList();

                    // LINQ to Objects GroupBy keeps keys in the order each key first appears, so
                    // column order follows the row order the procedure returns. All rows whose key
                    // is null fall into a single group.
                    if (groupColumnId == 1)
                    {
                        allIssiesGrouped = queryResult.GroupBy(u => u.ProjectPriorityID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 2)
                    {
                        allIssiesGrouped = queryResult.GroupBy(u => u.ProjectCategoryID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 3)
                    {
                        allIssiesGrouped = queryResult.GroupBy(u => u.StatusID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 4)
                    {
                        allIssiesGrouped = queryResult.GroupBy(u => u.UserID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 5)
                    {
                        allIssiesGrouped = queryResult.GroupBy(u => u.ProjectPhaseID).Select(grp => grp.ToList()).ToList();
                    }
                    // GroupBy never yields an empty group, so itemGroup[0] always exists. The key
                    // id and display name come from that first row only, which assumes every row
                    // in a group has the same name for the shared id.
                    foreach (var itemGroup in allIssiesGrouped)
                    {
                        TrelloIssueModel trelloIssueJSON = new TrelloIssueModel();
                        if (groupColumnId == 1)
                        {
                            // Convert.ToInt32 on a null id gives 0, so rows with no priority form
                            // a column with KeyId 0.
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].ProjectPriorityID);
                            trelloIssueJSON.KeyValue = itemGroup[0].ProjectPriorityName;
                            trelloIssueJSON.GroupColumnId = groupColumnId;
                        }
                        else if (groupColumnId == 2)
                        {
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].ProjectCategoryID);
                            trelloIssueJSON.KeyValue = itemGroup[0].ProjectCategoryName;
                            trelloIssueJSON.GroupColumnId = groupColumnId;
                        }
                        else if (groupColumnId == 3)
                        {
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].StatusID);
                            trelloIssueJSON.KeyValue = itemGroup[0].StatusName;
                            trelloIssueJSON.GroupColumnId = groupColumnId;
                        }
                        else if (groupColumnId == 4)
                        {
                            // UserID is nullable. Unassigned issues therefore end up in one column
                            // with KeyId 0 and whatever AssignUserName the first such row holds.
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].UserID);
                            trelloIssueJSON.KeyValue = itemGroup[0].AssignUserName;
                            trelloIssueJSON.GroupColumnId = groupColumnId;
                        }
                        else if (groupColumnId == 5)
                        {
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].ProjectPhaseID);
                            trelloIssueJSON.KeyValue = itemGroup[0].ProjectPhaseName;
                            trelloIssueJSON.GroupColumnId = groupColumnId;
                        }
                         // TotalCount is the number of rows in this group within the returned
                         // result set. For example, three returned rows with ProjectPriorityID 2
                         // give KeyId 2 and TotalCount 3. This is separate from each row's own
                         // count field.
                         trelloIssueJSON.TotalCount = itemGroup.Count();

                        // The group's list is assigned as it is, so the column and this list share
                        // the same IssueModel instances.
                        trelloIssueJSON.IssueList = itemGroup;
                        TrelloColumnGroup.Add(trelloIssueJSON);
                    }

                    // The normalized filter ids are passed on, so a filter sent as "null" arrives
                    // here as null. The returned list replaces the columns built above.
                    TrelloColumnGroup = getUnSelectedIssueList(TrelloColumnGroup,groupColumnId, projectpriorityId, projectcategoryId, assignedtoId, statusId, projectId);
                    return TrelloColumnGroup;
                }
                else
                {
                    // Filtering is lifted-nullable comparison done in memory. The HasValue check
                    // excludes unassigned rows even when SessionHelper.UserID is null, where null
                    // == null would otherwise match. As a result, grouping by user (4) in this
                    // branch yields at most one column.
                    var queryResult1 = dataContext.Database.SqlQuery<IssueModel>("dbo.GetAllIssueBySelectedData @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16",
                           isFinalStatus, projectId, projectpriorityId, projectcategoryId, assignedtoId, subscriptionId, statusId, relationId, createdById, startDate, endDate, issueName, sortOrder, sortName, pageNo, pageSizeCount, releaseId).Where(i => i.UserID == SessionHelper.UserID && i.UserID.HasValue).Select(i => new IssueModel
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
                               AssignUserName = i.AssignUserName,
                               ProjectCategoryName = i.ProjectCategoryName,
                               ProjectName = i.ProjectName,
                               ProjectPhaseName = i.ProjectPhaseName,
                               ProjectPriorityName = i.ProjectPriorityName,
                               CreatedBy = i.CreatedBy,
                               IsAccepted = i.IsAccepted,
                               TotalActualHours = i.TotalActualHours,
                               RelationID = i.RelationID,
                               RelationName = i.RelationName,
                               ApplicationVersion = i.ApplicationVersion,
                               DueDate = i.DueDate,
                               count = i.count,
                               CoverTypeID = i.CoverTypeID,
                               CoverTypeName = i.CoverTypeName,
                               CommentCount = i.CommentCount,
                               AttachmentCount = i.AttachmentCount,
                               StatusColor = i.StatusColor,
                               ProjectCategoryColor = i.ProjectCategoryColor,
                               ProjectPriorityColor = i.ProjectPriorityColor,
                               DueDateColor = i.DueDateColor,
                               IssueStatus = i.IssueStatus,
                               IssueSubscriptionCount = i.IssueSubscriptionCount,
                               FinalStatusColor = i.FinalStatusColor
                           }).ToList();

                    // The grouping here matches the allissue branch, but it applies to the rows
                    // already narrowed to the current user.
                    if (groupColumnId == 1)
                    {
                        allIssiesGrouped = queryResult1.GroupBy(u => u.ProjectPriorityID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 2)
                    {
                        allIssiesGrouped = queryResult1.GroupBy(u => u.ProjectCategoryID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 3)
                    {
                        allIssiesGrouped = queryResult1.GroupBy(u => u.StatusID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 4)
                    {
                        allIssiesGrouped = queryResult1.GroupBy(u => u.UserID).Select(grp => grp.ToList()).ToList();
                    }
                    else if (groupColumnId == 5)
                    {
                        allIssiesGrouped = queryResult1.GroupBy(u => u.ProjectPhaseID).Select(grp => grp.ToList()).ToList();
                    }

                    foreach (var itemGroup in allIssiesGrouped)
                    {
                        TrelloIssueModel trelloIssueJSON = new TrelloIssueModel();
                        // Unlike the allissue branch, GroupColumnId is not assigned here, so these
                        // columns carry that property's default value.
                        if (groupColumnId == 1)
                        {
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].ProjectPriorityID);
                            trelloIssueJSON.KeyValue = itemGroup[0].ProjectPriorityName;
                        }
                        else if (groupColumnId == 2)
                        {
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].ProjectCategoryID);
                            trelloIssueJSON.KeyValue = itemGroup[0].ProjectCategoryName;
                        }
                        else if (groupColumnId == 3)
                        {
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].StatusID);
                            trelloIssueJSON.KeyValue = itemGroup[0].StatusName;
                        }
                        else if (groupColumnId == 4)
                        {
                            // Because every row here has the same UserID, this case produces a
                            // single column keyed by the current user's id.
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].UserID);
                            trelloIssueJSON.KeyValue = itemGroup[0].AssignUserName;
                        }
                        else if (groupColumnId == 5)
                        {
                            trelloIssueJSON.KeyId = Convert.ToInt32(itemGroup[0].ProjectPhaseID);
                            trelloIssueJSON.KeyValue = itemGroup[0].ProjectPhaseName;
                        }
                        // The count is taken after the per-user filter, so it reflects only the
                        // current user's issues in this group.
                        trelloIssueJSON.TotalCount = itemGroup.Count();

                        trelloIssueJSON.IssueList = itemGroup;
                        TrelloColumnGroup.Add(trelloIssueJSON);
                    }
                    // This gets the same filter arguments as the allissue branch, so any
                    // post-processing depends only on the filters and not on the per-user
                    // narrowing.
                    TrelloColumnGroup = getUnSelectedIssueList(TrelloColumnGroup, groupColumnId, projectpriorityId, projectcategoryId, assignedtoId, statusId, projectId);
                    return TrelloColumnGroup;
                }
            }
            catch (Exception ex)
            {

                // Every exception is caught and logged together with its message and stack trace.
                ErrorLogHandling errorHandle = new ErrorLogHandling();
                errorHandle.SaveError("", "System", "IssueRepository/GetAllIssueByColumnGroupList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllIssueByColumnGroupList");
                // An empty list is returned on failure, so callers cannot tell a failed query
                // apart from a filter that matched no issues.
                return new List<TrelloIssueModel>();
            }
        }
    }
}
