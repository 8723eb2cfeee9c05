/*
 * Looks up the groups that have status permission rows for one status under one security key, and
 * returns them as GroupModel objects sorted by group name. It first reads the matching permission
 * rows to collect their group IDs. It then projects those groups, merges them with a joined query
 * over the same table, and fetches everything in one ordered query. Any failure is logged and
 * rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        #region
        /// <summary>
        /// Get the Assign Group to Status
        /// </summary>
        /// <param name="statusID"></param>
        /// <param name="securityKeyId"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupAssignToStatus(int statusID, int securityKeyId)
        {
            try
            {
                List<GroupModel> groupModels;

                // This query runs immediately and yields the nullable GroupID of each matching
                // permission row. Duplicate IDs remain in the list. If the list is empty, the
                // first half of the next query finds no groups.
                List<int?> statusPermissions = dataContext.StatusPermissions.Where(statusPermission => statusPermission.StatusID == statusID && statusPermission.SecurityKeyID == securityKeyId).Select(statusPermission => statusPermission.GroupID).ToList();

                // Union removes identical projected rows, so a group matched by both halves or by
                // several permission rows appears once. OrderBy then sorts the merged set by name,
                // and the single database query runs at ToList.
                groupModels = dataContext.Groups.Where(groups => statusPermissions.Contains(groups.GroupID)).Select(groups => new GroupModel
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt,
                    IsDimensionsGroup = groups.IsDimensionsGroup
                }
                )
                .Union(from groups in dataContext.Groups
                       join rp in dataContext.StatusPermissions on groups.GroupID equals rp.GroupID
                       where rp.SecuritySettingID == 2 && rp.StatusID == statusID && rp.SecurityKeyID == securityKeyId
                       select new GroupModel
                       {
                           // This half matches permission rows of this status and key only.
                           GroupID = groups.GroupID,
                           GroupName = groups.GroupName,
                           CreatedUser = groups.CreatedUser,
                           UpdatedUser = groups.UpdatedUser,
                           CreatedAt = groups.CreatedAt,
                           UpdatedAt = groups.UpdatedAt,
                           IsDimensionsGroup = groups.IsDimensionsGroup
                       }).OrderBy(g=>g.GroupName)
                .ToList();

                return groupModels;
            }
            catch(Exception ex)
            {
                ErrorLogHandling logHandling = new ErrorLogHandling();
                // This records the method name, stack trace and message of the caught exception
                // before rethrowing it, so the error is logged and still reaches the caller.
                logHandling.SaveError("", "System", "StatusRepository/GetGroupAssignToStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Assign To Status");
                throw ex;
            }

        }

        #endregion
    }
}
