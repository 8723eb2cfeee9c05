/*
 * Lists the roles that hold no status permission for a given status and security key, ordered by
 * role name. The IDs of roles already holding a permission are read into memory first. That list
 * then filters the Roles table in a second query. Any failure is written to the error log and
 * thrown on to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Helper.Constant;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>, IStatusRepository
    {
        /// <summary>
        /// Gets the Role not assign to status.
        /// </summary>
        /// <returns></returns>
        public IList<RoleModel> GetRoleNotAssignToStatus(int statusID ,int securityKeyId)
        {
            List<RoleModel> roleModelList = null;
            ErrorLogHandling eLogHandler;
            try
            {   
                // This query runs at once, and its ID list is then passed into the role queries
                // below as a set of values to exclude. If no permission row matches the status and
                // key, the list is empty and every role passes the filter.
                var statusPermissions = dataContext.StatusPermissions.Where(statusPermission => statusPermission.StatusID == statusID && statusPermission.SecurityKeyID == securityKeyId).Select(statusPermission => statusPermission.RoleID).ToList();


                // Union works as a set, so a role that appears in both queries is returned once.
                // The second query adds roles with an Invisible status permission only when they
                // hold no permission for this status and key.
                var roleList = dataContext.Roles.Where(role => !statusPermissions.Contains(role.RoleID)).Select(role => new RoleModel 
                        {
                            RoleID = role.RoleID,
                            RoleName = role.RoleName,
                            CreatedUser = role.CreatedUser,
                            UpdatedUser = role.UpdatedUser,
                            CreatedAt = role.CreatedAt,
                            UpdatedAt = role.UpdatedAt,
                            IsDimensionsRole = role.IsDimensionsRole,
                        }).Union(
                       from role in dataContext.Roles
                       join rp in dataContext.StatusPermissions
                           on role.RoleID equals rp.RoleID
                       where rp.SecuritySettingID == (int)SecuritySettingValue.Invisible && !statusPermissions.Contains(role.RoleID)
                       select new RoleModel
                       {
                           RoleID = role.RoleID,
                           RoleName = role.RoleName,
                           CreatedUser = role.CreatedUser,
                           UpdatedUser = role.UpdatedUser,
                           CreatedAt = role.CreatedAt,
                           UpdatedAt = role.UpdatedAt,
                           IsDimensionsRole = role.IsDimensionsRole,
                       });
                // Sorting and ToList run the combined query against the database in one go. Roles
                // come back in name order, so roles named B and A are returned as A then B.
                roleModelList = roleList.OrderBy(r=> r.RoleName).ToList();
                return roleModelList;
            }
            catch (Exception ex)
            {

                eLogHandler = new ErrorLogHandling();
                // The error is saved under the fixed user System with this method's path before it
                // is thrown on, so callers still see the failure.
                eLogHandler.SaveError(string.Empty, "System", "StatusRepository/GetRoleNotAssignToStatus", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To Status");
                throw ex;
            }
        }
    }
}
