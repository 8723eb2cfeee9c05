/*
 * Returns, for one status and security key, the groups that have no permission row for that pair,
 * as GroupModel objects sorted by name. It first loads into memory the group IDs already granted
 * for the pair. It then builds two queries on the groups that both leave those IDs out: one over
 * all groups, and one over groups joined to permission rows with security setting 2. Both queries
 * are merged and run in a single database call. On failure the error is logged and thrown again.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Web;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.Helper;

using System.Data.Entity.SqlServer;
using System.Data.Entity;
using System.Transactions;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// The statusID and securityKeyId parameters only filter the permission rows, not the
        /// groups themselves.
        /// </summary>
        public IList<GroupModel> GetGroupNotAssignToStatus(int statusID, int securityKeyId)
        {
            IList<GroupModel> group;
            try
            {
                // ToList runs this query now, so the later Contains calls can use the ID list as a
                // fixed set of values. Example: status 5 and key 3 have rows for groups 1 and 2,
                // so the list is {1, 2}.
                List<int?> statusPermissions = dataContext.StatusPermissions
                                             .Where(statusPermission => statusPermission.StatusID == statusID && statusPermission.SecurityKeyID == securityKeyId)
                                             .Select(statusPermission => statusPermission.GroupID)
                                             .ToList();

                // If the pair has no permission rows, the list is empty and every group passes
                // this filter. With {1, 2} and groups 1 to 4, only groups 3 and 4 remain.
                IQueryable<Group> groupsNotAssigned = dataContext.Groups.Where
                                             (
                                                 groups => !statusPermissions.Contains(groups.GroupID)
                                             );
                
                // This projection builds the query but does not run it.
                IQueryable<GroupModel> groupL = groupsNotAssigned.Select(groups => new GroupModel
                                                {
                                                    GroupID = groups.GroupID,
                                                    GroupName = groups.GroupName,
                                                    CreatedUser = groups.CreatedUser,
                                                    UpdatedUser = groups.UpdatedUser,
                                                    CreatedAt = groups.CreatedAt,
                                                    UpdatedAt = groups.UpdatedAt,
                                                    IsDimensionsGroup = groups.IsDimensionsGroup
                                                });

                // Groups holding security setting 2 on any status are added, unless they have a
                // permission row for this status and key.
                IQueryable<GroupModel> groupLocalList = 
                        dataContext.Groups.Join
                                                  (
                                                      dataContext.StatusPermissions,
                                                      groups => (int?)groups.GroupID,
                                                      rp => rp.GroupID,
                                                      (groups, rp) => new
                                                      {
                                                          groups,
                                                          rp
                                                      }
                                                  ).Where(h => h.rp.SecuritySettingID == 2 && !statusPermissions.Contains(h.groups.GroupID)).Select(h => new GroupModel
                                                  {
                                                      GroupID = h.groups.GroupID,
                                                      GroupName = h.groups.GroupName,
                                                      CreatedUser = h.groups.CreatedUser,
                                                      UpdatedUser = h.groups.UpdatedUser,
                                                      CreatedAt = h.groups.CreatedAt,
                                                      UpdatedAt = h.groups.UpdatedAt,
                                                      IsDimensionsGroup = h.groups.IsDimensionsGroup
                                                  });

                // Union merges the two result sets and drops duplicate rows. A group matched by
                // both queries, or joined to several setting-2 rows, therefore appears only once.
                // Sorting and ToList then run the whole combined query in one round trip.
                group = (groupL
                        .Union(groupLocalList)).OrderBy(g=>g.GroupName).ToList();
                return group;
            }
            catch (System.Exception ex)
            {
                // The log records the stack trace and message before the exception leaves this
                // method.
                ErrorLogHandling oErrorLogHandling = new ErrorLogHandling();
                oErrorLogHandling.SaveError("", "System", "StatusRepository/GetGroupNotAssignToStatus", ex.StackTrace.ToString(), ex.Message.ToString(),
                    "Error generating at Get Group Not Assign To Status");

                // The caller still receives the exception after it has been logged.
                throw ex;
            }
        }
    }
}
