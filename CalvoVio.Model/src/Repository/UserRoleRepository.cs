/*
 * Moves user-to-role links between the UserRoleModel DTO and the UserRole entity, saving through
 * the inherited BaseRepository AddNew and Delete helpers and querying directly on the inherited
 * dataContext. Adding and deleting each work on a single role and user pair. The lookup returns
 * every link for one user, with the role name joined in from the Roles set. Validation failures in
 * AddUserRole, and any failure in the other two methods, are recorded through
 * ErrorLogHandling.SaveError under a "UserRoleRepository/Method" tag and then rethrown, so callers
 * still receive the exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;


namespace CalvoVio.Model.Repository
{
    public class UserRoleRepository : BaseRepository<UserRole, CalvoVioDBContext>, Interface.IUserRoleRepository
    {
        #region[AddUserRole]
        public bool AddUserRole(UserRoleModel userRoleModel)
        {
            try
            {
                // CreatedAt and UpdatedAt come from two separate DateTime.Now readings of the
                // server's local clock, so a new link starts with both values nearly equal.
                var userroleobj = new UserRole();
                userroleobj.RoleID = userRoleModel.RoleID;
                userroleobj.UserID = userRoleModel.UserID;
                userroleobj.CreatedUser = userRoleModel.CreatedUser;
                userroleobj.CreatedAt = DateTime.Now;
                userroleobj.UpdatedAt = DateTime.Now;
                // True is returned only once base.AddNew finishes without throwing; on any
                // exception the method exits through a catch block instead.
                base.AddNew(userroleobj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                var outputLines = string.Empty;
                foreach (var validationResult in dbEx.EntityValidationErrors)
                {
                    // Each entity's entry resets outputLines to a header naming the entity type
                    // and its tracking state; the loop below then appends one line per failing
                    // property.
                    outputLines = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationResult.Entry.Entity.GetType().Name, validationResult.Entry.State);
                    foreach (var error in validationResult.ValidationErrors)
                    {
                        outputLines = outputLines + Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling err = new ErrorLogHandling();
                // The validation text is stored as the detail argument alongside the stack trace
                // and message, so the log shows which properties failed.
                err.SaveError("", "System", "UserRoleRepository/AddUserRole", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), outputLines);
                throw dbEx;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Delete user role based upon role ID and user ID
        /// </summary>
        /// <param name="roleID"></param>
        /// <param name="userID"></param>
        /// <returns></returns>
        public bool DeleteUserRole(int roleID, int userID)
        {
            try
            {
                // Only the first row matching both IDs is removed; if the same pair was stored
                // more than once, the others stay.
                var userrof = dataContext.UserRoles.Where(ur => ur.RoleID == roleID && ur.UserID == userID).FirstOrDefault();
                if (userrof != null)
                {
                    base.Delete(userrof);
                    return true;
                }
                // True is returned even when no row matched, so the result does not tell the
                // caller whether anything was removed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "UserRoleRepository/DeleteUserRole", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete User Role");
                throw ex;
            }
        }
        #endregion
        #region[GetAllUserRoleByUserID]
        /// <summary>
        /// Get all user role by UserID
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public IList<UserRoleModel> GetAllUserRoleByUserID(int userId)
        {
            IList<UserRoleModel> ListAvailableRoles = new List<UserRoleModel>();

            try
            {
                // The RoleName subquery is part of the same LINQ expression, so the role name is
                // read with each link; it is null when no Roles row has that RoleID. Null
                // CreatedUser or UpdatedUser values become 0 in the DTO.
                var listUserRoles = dataContext.UserRoles.Where(ur => ur.UserID == userId)
                                                        .Select(ur => new UserRoleModel()
                                                        {
                                                            UserID = ur.UserID,
                                                            UserRoleID = ur.UserRoleID,
                                                            RoleID = ur.RoleID,
                                                            RoleName = dataContext.Roles.Where(rl => rl.RoleID == ur.RoleID).Select(rl => rl.RoleName).FirstOrDefault(),
                                                            CreatedAt = ur.CreatedAt,
                                                            CreatedUser = ur.CreatedUser ?? 0,
                                                            UpdatedAt = ur.UpdatedAt,
                                                            UpdatedUser = ur.UpdatedUser ?? 0
                                                        });
                // Sorting by UserRoleID gives a stable order; for example, links with IDs 12 and 9
                // for user 5 come back as 9, then 12.
                ListAvailableRoles = listUserRoles.OrderBy(u => u.UserRoleID).ToList();
            }
            catch (Exception ex)
            {

                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "UserRoleRepository/GetAllUserRoleByUserID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All User Role By User ID");
                throw ex;
            }


            // When the user has no links, this is an empty list, not null.
            return ListAvailableRoles;
        }
        #endregion

    }
}
