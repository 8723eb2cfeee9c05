/*
 * Reads and writes role records through the Roles and UserRoles sets of the shared dataContext,
 * turning Role entities into RoleModel objects for callers and RoleModel input back into entities.
 * Read methods project columns straight into RoleModel inside the query, so entities are never
 * handed out, and list results come back sorted by RoleName. Write methods either build a new Role
 * or load the existing one by RoleID, set the audit fields, and hand it to the inherited AddNew,
 * Update or Delete. AllowUserWizard is set to false by every write path except
 * UpdateAllowRoleIsTrue, which is the only one here that sets it to true.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL.Entity;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using CalvoVio.Model.DTO;
using CalvoVio.Helper;
using CalvoVio.DAL;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.Helper;
using ErrorLogHandling = CalvoVio.ErrorHanddling.ErrorLogHandling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Relies on the base class for dataContext and for AddNew, Update, Delete, GetBy and GetifAny;
    /// the methods below add only the role queries, the audit stamping and the error logging.
    /// </summary>
    public class RoleRepository : BaseRepository<Role, CalvoVioDBContext>, IRoleRepository
    {


        /// <summary>
        /// Get role by roleId.        
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public RoleModel GetRoleByRoleID(int roleId)
        {
            try
            {
                // FirstOrDefault yields null when no role has this id, so callers must handle a
                // null RoleModel rather than expect an exception.
                RoleModel role = (from app1 in dataContext.Roles.Where(log => log.RoleID == roleId)

                                  select new RoleModel
                                  {
                                      RoleID = app1.RoleID,
                                      RoleName = app1.RoleName,
                                      CreatedUser = app1.CreatedUser,
                                      UpdatedUser = app1.UpdatedUser,
                                      CreatedAt = app1.CreatedAt,
                                      UpdatedAt = app1.UpdatedAt,
                                      IsDimensionsRole = app1.IsDimensionsRole,
                                      AllowUserWizard = app1.AllowUserWizard
                                  }).FirstOrDefault();
                return role;
            }
            catch (Exception Ex)
            {
                // Failures are logged under the method path with the stack trace and message, then
                // thrown again so the caller still sees them.
                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/GetRoleByRoleID", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Get Role By RoleID");
                throw Ex;
            }
        }

        /// <summary>
        /// Get all Role.
        /// </summary>
        /// <returns></returns>
        public IList<RoleModel> GetAllRole()
        {
            try
            {
                // OrderBy comes before ToList, so the RoleName sort is part of the query and the
                // whole table is returned in that order.
                return (from app1 in dataContext.Roles

                        select new RoleModel
                        {
                            RoleID = app1.RoleID,
                            RoleName = app1.RoleName,
                            CreatedUser = app1.CreatedUser,
                            UpdatedUser = app1.UpdatedUser,
                            CreatedAt = app1.CreatedAt,
                            UpdatedAt = app1.UpdatedAt,
                            IsDimensionsRole = app1.IsDimensionsRole,
                            AllowUserWizard = app1.AllowUserWizard
                        }).OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception Ex)
            {
                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/GetAllRole", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Get All Role");
                throw Ex;
            }
        }

        /// <summary>
        /// Get user assign role.
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetUserAssignRole(int userID)
        {
            try
            {
                // The user's role ids are read into memory first; EF turns the Contains call in
                // the second query into an IN list over these ids.
                List<int> userRoles = (from userRole in dataContext.UserRoles
                                       where userRole.UserID == userID
                                       select userRole.RoleID).ToList();

                // If the user has no UserRoles rows the id list is empty and no roles match, so an
                // empty list comes back. A role id that occurs twice in UserRoles still yields
                // that role only once, because the filter runs over Roles.
                return (from role in dataContext.Roles.Where(role => userRoles.Contains(role.RoleID))
                        select new RoleModel
                        {
                            RoleID = role.RoleID,
                            RoleName = role.RoleName,
                            CreatedUser = role.CreatedUser,
                            UpdatedUser = role.UpdatedUser,
                            CreatedAt = role.CreatedAt,
                            UpdatedAt = role.UpdatedAt,
                            IsDimensionsRole=role.IsDimensionsRole,
                            AllowUserWizard = role.AllowUserWizard
                        }).OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception Ex)
            {
                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/GetUserAssignRole", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Get User Assign Role");
                throw Ex;
            }
        }

        /// <summary>
        /// Get user not assign role.
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetUserNotAssignRole(int userID)
        {
            try
            {
                // This is the same id lookup as in GetUserAssignRole, and it is needed here so the
                // second query can exclude those ids.
                List<int> userRoles = (from userRole in dataContext.UserRoles
                                       where userRole.UserID == userID
                                       select userRole.RoleID).ToList();

                // This is the complement of GetUserAssignRole. For a user with roles {1, 3} out of
                // {1, 2, 3}, only role 2 is returned, and a user with no roles gets every role.
                return (from role in dataContext.Roles.Where(role => !userRoles.Contains(role.RoleID))
                        select new RoleModel
                        {
                            RoleID = role.RoleID,
                            RoleName = role.RoleName,
                            CreatedUser = role.CreatedUser,
                            UpdatedUser = role.UpdatedUser,
                            CreatedAt = role.CreatedAt,
                            UpdatedAt = role.UpdatedAt,
                            IsDimensionsRole=role.IsDimensionsRole,
                            AllowUserWizard = role.AllowUserWizard
                        }).OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception Ex)
            {
                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/GetUserNotAssignRole", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Get User Not Assign Role");
                throw Ex;
            }
        }

        /// <summary>
        ///  Add new role for master.
        /// </summary>
        /// <param name="roleModel"></param>
        /// <returns></returns>
        public int AddNewRole(RoleModel roleModel)
        {
            try
            {

                // CreatedUser and UpdatedUser are copied from the caller's model, while CreatedAt
                // is stamped with local server time. AllowUserWizard always starts as false,
                // whatever the model holds.
                Role roleModellist = new Role()
                {
                    RoleID = roleModel.RoleID,
                    RoleName = roleModel.RoleName,
                    CreatedUser = roleModel.CreatedUser,
                    UpdatedUser = roleModel.UpdatedUser,
                    IsDimensionsRole = roleModel.IsDimensionsRole,
                    CreatedAt = Convert.ToDateTime(DateTime.Now),
                    AllowUserWizard = false
                };


                this.AddNew(roleModellist);
                // The returned id is whatever RoleID the entity holds once AddNew returns, and
                // callers read 0 as the failure result of the validation branch below.
                return roleModellist.RoleID;
            }
            catch (DbEntityValidationException e)
            {
                // Turns EF validation failures into readable text for the error log instead of
                // throwing them to the caller.
                string errorMessages = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    // Each failing entry gets a header naming its entity type and state, for
                    // example Entity of type "Role" in state "Added".
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // One line is appended per failed property, for example - Property:
                        // "RoleName", Error: "..." for a rejected name.
                        errorMessages = errorMessages + Environment.NewLine
                            + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/AddNewRole", e.StackTrace.ToString(), e.Message.ToString(), errorMessages);
                // Validation failures are swallowed here and reported only through the log and the
                // 0 result, while other exceptions go on to the next handler.
                return 0;
            }
            catch (Exception Ex)
            {
                // Non-validation exceptions are rethrown from this method without being logged.
                throw Ex;
            }
        }

        /// <summary>
        /// Edit existing role.
        /// </summary>
        /// <param name="roleModel"></param>
        /// <returns></returns>
        public bool UpdateRole(RoleModel roleModel)
        {
            try
            {

                // The tracked entity is loaded first, so only the fields assigned below change and
                // CreatedUser and CreatedAt keep their stored values.
                Role role = dataContext.Roles.FirstOrDefault(roleobj => roleobj.RoleID == roleModel.RoleID);
                if (role != null)
                {
                    role.RoleID = roleModel.RoleID;
                    role.RoleName = roleModel.RoleName;
                    // The editor is taken from the current session, not from the model, so
                    // UpdatedUser always names the user making the request.
                    role.UpdatedUser = SessionHelper.UserID;
                    role.IsDimensionsRole = roleModel.IsDimensionsRole;
                    role.UpdatedAt = Convert.ToDateTime(DateTime.Now);
                    // Any edit through this method sets AllowUserWizard back to false, and only
                    // UpdateAllowRoleIsTrue turns it on again.
                    role.AllowUserWizard = false;

                    this.Update(role);

                    return true;
                }
                // false has two meanings here: no role has that id, or the catch below logged a
                // validation failure.
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string errorMessages = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine
                            + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/UpdateRole", e.StackTrace.ToString(), e.Message.ToString(), errorMessages);
                return false;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

        }

        /// <summary>
        /// delete role.
        /// </summary>
        /// <param name="roleId"></param>
        /// <returns></returns>
        public bool DeleteRole(int roleId)
        {
            try
            {
                // The row is located through the inherited GetBy with the id filter, and a missing
                // row makes the method return false instead of throwing.
                var deleteRow = this.GetBy(wf => wf.RoleID == roleId);

                if (deleteRow != null)
                {
                    this.Delete(deleteRow);

                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/DeleteRole", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Delete Role");
                throw Ex;
            }
        }

        /// <summary>
        /// Is role name exist or not.
        /// </summary>
        /// <param name="roleId"></param>
        /// <param name="roleName"></param>
        /// <returns></returns>
        public bool IsRoleNameExists(int roleId, string roleName)
        {
            try
            {
                // The role being checked is left out of the test, so saving an edit with an
                // unchanged name is not counted as a duplicate. With roles {1: "Admin", 2:
                // "User"}, (1, "Admin") returns false and (2, "Admin") returns true.
                return this.GetifAny(r => (r.RoleID != roleId) && (r.RoleName == roleName));
            }
            catch (Exception Ex)
            {
                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/IsRoleNameExists", Ex.StackTrace.ToString(), Ex.Message.ToString(), "Error generating at Is Role Name Exists Or Not");
                throw Ex;
            }
        }

        /// <summary>
        /// User role permission edit
        /// </summary>
        /// <param name="roleModel"></param>
        /// <returns></returns>
        public bool UpdateAllowRole(IList<RoleModel> roleModel)
        {
            // Each listed role gets AllowUserWizard set to false, along with a fresh UpdatedAt and
            // the session user as editor; RoleName and the other fields are not touched.
            foreach (var r in roleModel)
            {
                // This method has no try/catch, so a failed lookup or update goes straight to the
                // caller without being logged.
                Role role = dataContext.Roles.FirstOrDefault(roleobj => roleobj.RoleID == r.RoleID);
                role.RoleID = r.RoleID;
                role.UpdatedUser = SessionHelper.UserID;
                role.UpdatedAt = Convert.ToDateTime(DateTime.Now);
                role.AllowUserWizard = false;

                this.Update(role);
            }
            // The method returns true once the loop finishes, and that includes an empty list.
            return true;

        }

        /// <summary>
        /// Update allow role boolean
        /// </summary>
        /// <param name="roleModel"></param>
        /// <returns></returns>
        public bool UpdateAllowRoleIsTrue(RoleModel roleModel)
        {
            try
            {
                // Only UpdatedAt and the flag change here, so UpdatedUser still names whoever last
                // edited the role through another method.
                Role role = dataContext.Roles.FirstOrDefault(roleobj => roleobj.RoleID == roleModel.RoleID);
                if (role != null)
                {
                    role.RoleID = roleModel.RoleID;
                    role.UpdatedAt = Convert.ToDateTime(DateTime.Now);
                    // This is the only write path in the repository that turns AllowUserWizard on.
                    role.AllowUserWizard = true;

                    this.Update(role);

                    return true;
                }
                // Returns false when no role has the model's RoleID, in which case nothing is
                // written.
                return false;
            }
            catch (DbEntityValidationException e)
            {
                string errorMessages = string.Empty;

                foreach (var eve in e.EntityValidationErrors)
                {
                    // Builds the same validation text as AddNewRole and UpdateRole, but logs it
                    // under this method's path.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine
                            + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling ProjectException = new ErrorLogHandling();
                ProjectException.SaveError("", "System", "RoleRepository/UpdateAllowRoleIsTrue", e.StackTrace.ToString(), e.Message.ToString(), errorMessages);
                // A validation failure is reported as false, in the same way as a missing role, so
                // callers cannot tell the two apart.
                return false;
            }
            catch (Exception Ex)
            {
                // Other exceptions are rethrown without an entry in the error log.
                throw Ex;
            }
        }
    }
}
