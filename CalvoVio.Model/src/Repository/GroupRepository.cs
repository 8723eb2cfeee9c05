/*
 * Reads and writes group records for the data layer, mapping Group entities to and from GroupModel
 * objects. The read methods project rows straight into GroupModel inside the query. The per-user
 * reads first load the user's group IDs and then filter Groups by membership in that list. The
 * write methods fill an entity and hand it to the inherited AddNew, Update or Delete.
 * AllowUserWizard is forced to false on insert, on UpdateGroup and in UpdateAllowGroup, and only
 * UpdateAllowGroupIsTrue sets it to true. Most failures are logged through ErrorLogHandling before
 * being rethrown, and two update paths turn entity validation failures into a false result.
 */
#region NameSpaces

using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion NameSpaces

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Query helpers come from the inherited dataContext. Persistence goes through the base class's
    /// AddNew, Update, Delete, GetBy and GetifAny.
    /// </summary>
    public class GroupRepository : BaseRepository<Group, CalvoVioDBContext>, IGroupRepository
    {
        #region GetGroupByGroupID

        /// <summary>
        /// This method is used to get Group data By GroupID.
        /// </summary>
        /// <param name="groupId">int groupId</param>
        public GroupModel GetGroupByGroupID(int groupId)
        {
            try
            {
                // The projection runs inside the query, so only the mapped columns become a
                // GroupModel. FirstOrDefault yields null when no row has this ID, so callers must
                // handle a null result.
                var groupsObj = (from log in dataContext.Groups
                                 where log.GroupID == groupId
                                 select new GroupModel()
                                 {
                                     GroupID = log.GroupID,
                                     GroupName = log.GroupName,
                                     CreatedUser = log.CreatedUser,
                                     UpdatedUser = log.UpdatedUser,
                                     CreatedAt = log.CreatedAt,
                                     UpdatedAt = log.UpdatedAt,
                                     IsDimensionsGroup = log.IsDimensionsGroup,
                                     AllowUserWizard = log.AllowUserWizard
                                 }).FirstOrDefault();
                return groupsObj;
            }
            catch (Exception ex)
            {
                // The failure is recorded under this method's name with the stack trace and
                // message, then the exception is rethrown, so callers still see it.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/GetGroupByGroupID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group By GroupID");
                throw ex;
            }
        }

        #endregion GetGroupByGroupID

        #region GetAllGroup

        /// <summary>
        /// This method is used to get All Group data.
        /// </summary>
        public IList<GroupModel> GetAllGroup()
        {
            try
            {
                // Sorting happens in the query before ToList, so the list comes back alphabetical
                // by GroupName. Groups with equal names have no guaranteed relative order.
                var groupslist = (from log in dataContext.Groups
                                  select new GroupModel()
                                  {
                                      GroupID = log.GroupID,
                                      GroupName = log.GroupName,
                                      CreatedUser = log.CreatedUser,
                                      UpdatedUser = log.UpdatedUser,
                                      CreatedAt = log.CreatedAt,
                                      UpdatedAt = log.UpdatedAt,
                                      IsDimensionsGroup = log.IsDimensionsGroup,
                                      AllowUserWizard = log.AllowUserWizard
                                  }).OrderBy(g => g.GroupName).ToList();
                return groupslist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/GetAllGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Group");
                throw ex;
            }
        }

        #endregion GetAllGroup

        #region GetUserAssignGroup

        /// <summary>
        /// This method is used to get User Assigned Group data.
        /// </summary>
        public IList<GroupModel> GetUserAssignGroup(int userID)
        {
            try
            {
                // This first round trip materialises the user's group IDs into memory. A user with
                // no UserGroups rows gives an empty list, and the next query then returns no
                // groups.
                var userGroups = dataContext.UserGroups.Where(userGroup => userGroup.UserID == userID).Select(userGroup => userGroup.GroupID).ToList();
                // The in-memory list is used with Contains, which filters Groups by membership. A
                // group listed twice for the same user still appears once, because each Groups row
                // is tested once.
                var groupslist = (from gro in dataContext.Groups
                                  where userGroups.Contains(gro.GroupID)
                                  select new GroupModel()
                                  {
                                      GroupID = gro.GroupID,
                                      GroupName = gro.GroupName,
                                      CreatedUser = gro.CreatedUser,
                                      UpdatedUser = gro.UpdatedUser,
                                      CreatedAt = gro.CreatedAt,
                                      UpdatedAt = gro.UpdatedAt,
                                      IsDimensionsGroup = gro.IsDimensionsGroup,
                                      AllowUserWizard = gro.AllowUserWizard
                                  }).OrderBy(g => g.GroupName).ToList();
                return groupslist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/GetUserAssignGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign Group");
                throw ex;
            }
        }

        #endregion GetUserAssignGroup

        #region GetUserNotAssignGroup

        /// <summary>
        /// This method is used to get User Not Assigned Group data.
        /// </summary>
        public IList<GroupModel> GetUserNotAssignGroup(int userID)
        {
            try
            {
                // This loads the same ID list as GetUserAssignGroup, but the filter below is
                // negated. For any user the two methods split all groups between them with no
                // overlap.
                var userGroups = dataContext.UserGroups.Where(userGroup => userGroup.UserID == userID).Select(userGroup => userGroup.GroupID).ToList();
                // With an empty ID list the negated Contains matches every row. For example, user
                // 7 with no assignments gets every group here and none from GetUserAssignGroup.
                var groupslist = (from gro in dataContext.Groups
                                  where !userGroups.Contains(gro.GroupID)
                                  select new GroupModel()
                                  {
                                      GroupID = gro.GroupID,
                                      GroupName = gro.GroupName,
                                      CreatedUser = gro.CreatedUser,
                                      UpdatedUser = gro.UpdatedUser,
                                      CreatedAt = gro.CreatedAt,
                                      UpdatedAt = gro.UpdatedAt,
                                      IsDimensionsGroup = gro.IsDimensionsGroup,
                                      AllowUserWizard = gro.AllowUserWizard
                                  }).OrderBy(g => g.GroupName).ToList();
                return groupslist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/GetUserNotAssignGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign Group");
                throw ex;
            }
        }

        #endregion GetUserNotAssignGroup

        #region AddNewGroup

        /// <summary>
        /// This method is used to Insert New Group.
        /// </summary>
        /// <param name="groupModel">GroupModel groupModel</param>
        public int AddNewGroup(GroupModel groupModel)
        {
            try
            {
                // UpdatedAt is not set on insert, and CreatedAt uses the server's local clock
                // rather than anything supplied in the model.
                Group group = new Group();
                group.GroupID = groupModel.GroupID;
                group.GroupName = groupModel.GroupName;
                group.CreatedUser = groupModel.CreatedUser;
                group.UpdatedUser = groupModel.UpdatedUser;
                group.IsDimensionsGroup = groupModel.IsDimensionsGroup;
                group.CreatedAt = DateTime.Now;
                // Any AllowUserWizard value in the model is ignored, so a new group always starts
                // with the flag cleared.
                group.AllowUserWizard = false;
                AddNew(group);
                // The value returned is whatever GroupID the entity holds once AddNew returns.
                return group.GroupID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex1)
            {
                string ErrorMessage = string.Empty;
                // The message is restarted for each failing entry, and that entry's property
                // errors are then appended on new lines. If two entries fail, the logged text
                // holds only the second entry's header and errors.
                foreach (var result in ex1.EntityValidationErrors)
                {
                    ErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        ErrorMessage = ErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/AddNewGroup", ex1.StackTrace.ToString(), ex1.Message.ToString(), ErrorMessage);
                // Unlike UpdateGroup, a validation failure here is logged and rethrown rather than
                // turned into a return value.
                throw ex1;
            }
            catch (Exception ex)
            {
                // Other exceptions on insert are rethrown without being logged.
                throw ex;
            }
        }

        #endregion AddNewGroup

        #region UpdateGroup

        /// <summary>
        /// This method is used to Update Group.
        /// </summary>
        /// <param name="groupModel">GroupModel groupModel</param>
        public bool UpdateGroup(GroupModel groupModel)
        {
            try
            {
                // If no group has this ID, the lookup returns null and the next assignment throws.
                // That exception is rethrown by the general catch below.
                Group group = dataContext.Groups.FirstOrDefault(groupobj => groupobj.GroupID == groupModel.GroupID);
                group.GroupID = groupModel.GroupID;
                group.GroupName = groupModel.GroupName;
                // CreatedUser and CreatedAt are left as stored. Only the name, the dimensions
                // flag, the updater and the update time come from the call.
                group.UpdatedUser = groupModel.UpdatedUser;
                group.IsDimensionsGroup = groupModel.IsDimensionsGroup;
                group.UpdatedAt = DateTime.Now;
                // Every ordinary edit clears AllowUserWizard, so a group must go through
                // UpdateAllowGroupIsTrue again to have it set.
                group.AllowUserWizard = false;
                Update(group);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex1)
            {
                string ErrorMessage = string.Empty;
                foreach (var result in ex1.EntityValidationErrors)
                {
                    ErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        ErrorMessage = ErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/UpdateGroup", ex1.StackTrace.ToString(), ex1.Message.ToString(), ErrorMessage);
                // A validation failure is logged and reported as false instead of throwing.
                // Callers must check the result to learn that nothing was saved.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion UpdateGroup

        #region DeleteGroup

        /// <summary>
        /// This method is used to Delete Group.
        /// </summary>
        /// <param name="groupId">int groupId</param>
        public bool DeleteGroup(int groupId)
        {
            try
            {
                // GetBy finds the row by ID. A missing group gives a false result rather than an
                // exception.
                Group firm = GetBy(wf => wf.GroupID == groupId);
                if (firm != null)
                {
                    Delete(firm);
                    return true;
                }
                else
                { return false; }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/DeleteGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Group");
                throw ex;
            }
        }

        #endregion DeleteGroup

        #region IsGroupExists

        /// <summary>
        /// This method is used to check Group Exists Or Not.
        /// </summary>
        /// <param name="groupId">int groupId</param>
        /// <param name="groupName">string GroupName</param>
        public bool IsGroupExists(int groupId, string groupName)
        {
            try
            {
                // The group's own ID is excluded, so a group keeping its own name is not counted
                // as a duplicate. For example, if group 5 is named "Sales", IsGroupExists(5,
                // "Sales") is false, and any call with a different ID and "Sales" is true.
                return GetifAny(g => g.GroupID != groupId && g.GroupName == groupName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/IsGroupExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Group Exists Or Not");
                throw ex;
            }
        }

        #endregion IsGroupExists

        #region UpdateAllowGroup

        /// <summary>
        /// This method is used to Update Allow Group.
        /// </summary>
        /// <param name="groupModel">GroupModel groupModel</param>
        public bool UpdateAllowGroup(IList<GroupModel> groupModel)
        {
            try
            {
                // Each listed group gets its own lookup and Update call. An empty list does
                // nothing and still returns true.
                foreach (GroupModel gm in groupModel)
                {
                    // Only GroupID is read from each model. The updater comes from
                    // SessionHelper.UserID rather than the model, and the flag is always set to
                    // false.
                    Group group = dataContext.Groups.FirstOrDefault(groupobj => groupobj.GroupID == gm.GroupID);
                    // A GroupID with no matching row makes the assignments below throw partway
                    // through the loop. Groups earlier in the list have already been passed to
                    // Update by then.
                    group.GroupID = gm.GroupID;
                    group.UpdatedAt = DateTime.Now;
                    group.UpdatedUser = SessionHelper.UserID;
                    group.AllowUserWizard = false;
                    Update(group);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure in the loop is logged under this method's name and rethrown, so
                // callers never get a false result from this method.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/UpdateAllowGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Allow Group");
                throw ex;
            }
        }

        #endregion UpdateAllowGroup

        #region UpdateAllowGroupIsTrue

        /// <summary>
        /// This method is used to Update Allow Group Is True.
        /// </summary>
        /// <param name="groupModel">GroupModel groupModel</param>
        public bool UpdateAllowGroupIsTrue(GroupModel groupModel)
        {
            try
            {
                // This is the only path in this class that sets AllowUserWizard to true. The
                // update time and updater are stamped here the same way as in UpdateAllowGroup.
                Group group = dataContext.Groups.FirstOrDefault(groupobj => groupobj.GroupID == groupModel.GroupID);
                // An unknown GroupID gives a false result instead of an exception, which matches
                // DeleteGroup.
                if (group != null)
                {
                    group.UpdatedAt = DateTime.Now;
                    group.UpdatedUser = SessionHelper.UserID;
                    group.AllowUserWizard = true;
                    Update(group);
                    return true;
                }
                else
                { return false; }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex1)
            {
                string ErrorMessage = string.Empty;
                foreach (var result in ex1.EntityValidationErrors)
                {
                    ErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var error in result.ValidationErrors)
                    {
                        ErrorMessage = ErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "GroupRepository/UpdateAllowGroupIsTrue", ex1.StackTrace.ToString(), ex1.Message.ToString(), ErrorMessage);
                // As in UpdateGroup, a validation failure is logged and reported as false. Any
                // other exception is rethrown unlogged below.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion UpdateAllowGroupIsTrue
    }
}
