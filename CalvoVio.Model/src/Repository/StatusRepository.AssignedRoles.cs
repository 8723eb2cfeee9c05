/*
 * Finds the roles linked to a status and security key through the status permission rows and
 * returns them as role models sorted by name. The role IDs are loaded first and used to filter the
 * roles table. That result is then combined with a second join-based query. Any failure is logged
 * and rethrown.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace CalvoVio.Model.Repository
{
    public partial class StatusRepository : BaseRepository<Status, CalvoVioDBContext>,
        IStatusRepository
    {
        /// <summary>
        /// Returns an empty list when no permission row matches both IDs; the list is built fresh
        /// on each call.
        /// </summary>
        public IList<RoleModel> GetRoleAssignToStatus(int statusID, int securityKeyId)
        {
            try
            {
                // ToList runs this query at once, so the Contains check below compares role IDs
                // against this in-memory list of IDs.
                var statusPermissions = (from statusPermission in dataContext.StatusPermissions
                                         where (statusPermission.StatusID == statusID && statusPermission.SecurityKeyID == securityKeyId)
                                         select statusPermission.RoleID).ToList();
                // Union runs as a SQL UNION, so a role found by both queries, or joined to many
                // permission rows, appears once. The second query takes every role holding a
                // permission row with SecuritySettingID 2 for this statusID and securityKeyId.
                var roleList = (from role in dataContext.Roles
                                where (statusPermissions.Contains(role.RoleID))
                                select new RoleModel()
                                {
                                    RoleID = role.RoleID,
                                    RoleName = role.RoleName,
                                    CreatedUser = role.CreatedUser,
                                    UpdatedUser = role.UpdatedUser,
                                    CreatedAt = role.CreatedAt,
                                    UpdatedAt = role.UpdatedAt,
                                    IsDimensionsRole = role.IsDimensionsRole,
                                }).Union(from role in dataContext.Roles
                                               join sp in dataContext.StatusPermissions on role.RoleID equals sp.RoleID
                                               where (sp.SecuritySettingID == 2 && sp.StatusID == statusID && sp.SecurityKeyID == securityKeyId)
                                                    select new RoleModel()
                                                    {
                                                        // This projection sets the same members in the same
                                                        // order as the first one; LINQ to Entities needs
                                                        // both sides of a Union to build RoleModel
                                                        // identically.
                                                        RoleID = role.RoleID,
                                                        RoleName = role.RoleName,
                                                        CreatedUser = role.CreatedUser,
                                                        UpdatedUser = role.UpdatedUser,
                                                        CreatedAt = role.CreatedAt,
                                                        UpdatedAt = role.UpdatedAt,
                                                        IsDimensionsRole = role.IsDimensionsRole,
                                                    });

                // Nothing reaches the database until ToList here, so query errors for both halves
                // of the Union surface inside the try.
                return roleList.OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception e)
            {
                // The failure is logged with the method path and message, then rethrown, so
                // callers still receive the exception after logging.
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "StatusRepository/GetRoleAssignToStatus", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Role Assign To Status");
                throw e;
            }
        }
    }
}
