/*
 * Adds and removes the membership link between a user and a group through the base repository's
 * AddNew and Delete. Adding stamps creation and update times. Deleting first looks the link up by
 * group and user and reports whether it existed. Validation failures on add, and any failure on
 * delete, are written to ErrorLogHandling before being rethrown.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;

using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public class UserGroupRepository : BaseRepository<DAL.Entity.UserGroup, DAL.CalvoVioDBContext>, IUserGroupRepository
    {
        /// <summary>
        /// Returns true whenever AddNew completes; failures surface as exceptions, never as false.
        /// CreatedAt and UpdatedAt come from two separate DateTime.Now reads, so they can differ by
        /// a few ticks.
        /// </summary>
        public bool AddUserGroup(UserGroupModel userGroupModel)
        {
            DAL.Entity.UserGroup MasterUserGroup;
            try
            {
                MasterUserGroup = new DAL.Entity.UserGroup();
                MasterUserGroup.GroupID = userGroupModel.GroupID;
                MasterUserGroup.UserID = userGroupModel.UserID;
                MasterUserGroup.CreatedAt = DateTime.Now;
                MasterUserGroup.UpdatedAt = DateTime.Now;

                AddNew(MasterUserGroup);

                return true;
            }
            catch (DbEntityValidationException DbEx)
            {
                // Builds text from each failing entity's type and state, followed by one line per
                // property error. It logs that text under the UserGroupRepository/AddUserGroup tag
                // and then rethrows.
                string errormessage = string.Empty;
                foreach (DbEntityValidationResult validationError in DbEx.EntityValidationErrors)
                {

                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationError.Entry.Entity.GetType().Name, validationError.Entry.State);

                    foreach (DbValidationError error in validationError.ValidationErrors)
                    {
                        errormessage += Environment.NewLine +
                        string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserGroupRepository/AddUserGroup", DbEx.StackTrace.ToString(), DbEx.Message.ToString(), errormessage);
                throw DbEx;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown without an ErrorLogHandling entry, unlike the
                // delete path below.
                throw ex;
            }
        }

        /// <summary>
        /// The argument order is group first, then user. Returns true only when a matching link was
        /// found and handed to Delete; with no match, nothing is deleted and false is returned.
        /// </summary>
        public bool DeleteUserGroup(int groupID, int userID)
        {
            try
            {
                bool res = false;
                DAL.Entity.UserGroup Mastergroup = dataContext.UserGroups.Where(ug => ug.GroupID == groupID && ug.UserID == userID).FirstOrDefault();
                if (Mastergroup != null)
                {
                    this.Delete(Mastergroup);
                    res = true;
                }
                else
                {
                    res = false;
                }

                return res;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objerrorlog = new ErrorLogHandling();
                objerrorlog.SaveError("", "System", "UserGroupRepository/DeleteUserGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete User Group ");
                throw ex;

            }

        }
    }
}
