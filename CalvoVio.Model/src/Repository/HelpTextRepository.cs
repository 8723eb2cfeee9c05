/*
 * Reads and writes help-text records and their permission assignments through the Entity Framework
 * context inherited from BaseRepository. Lookups turn entity rows into HelpTextModel, UserModel,
 * GroupModel or RoleModel objects. Two of them run the dbo.GetAllHelpTextDetails procedure and
 * then filter and sort its rows in memory, while the permission lookups compose their queries into
 * SQL. Writes copy model fields onto a HelpText entity and pass it to the inherited AddNew or
 * Update, and a delete only clears IsActive. Every method logs a failure through ErrorLogHandling
 * with a method label and rethrows, except that entity validation errors during add and update are
 * logged and returned as 0 or false.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// All queries go through the inherited dataContext; the HelpText type argument binds the
    /// inherited AddNew, Update, GetBy and GetifAny helpers used below to the HelpText entity type.
    /// </summary>
    public class HelpTextRepository : BaseRepository<HelpText, DAL.CalvoVioDBContext>, IHelpTextRepository
    {

        /// <summary>
        /// Geting Help Text By Help Text Id
        /// </summary>
        /// <param name="helpTextId"></param>
        /// <returns></returns>
        public HelpTextModel GetHelpTextByHelpTextID(int helpTextId)
        {
            // Declared outside the try block so the value assigned inside it can be returned after
            // the block ends.
            HelpTextModel helpText;

            try
            {
                // The Where and Select are composed into one SQL query, so only the listed columns
                // are read. SecurityKeyName is not set here, unlike the procedure-based lookups,
                // so it keeps the model's default. FirstOrDefault yields null when no row has the
                // ID, and that null is returned to the caller as is.
                helpText = dataContext.HelpTexts.Where(ht => ht.HelpTextID == helpTextId).Select(ht => new HelpTextModel
                {
                    HelpTextID = ht.HelpTextID,
                    SecurityKeyID = ht.SecurityKeyID,
                    DefaultEnValue = ht.DefaultEnValue,
                    DefaultNlValue = ht.DefaultNlValue,
                    OverrideEnValue = ht.OverrideEnValue,
                    OverrideNlValue = ht.OverrideNlValue,
                    IsSystem = ht.IsSystem,
                    IsActive = ht.IsActive,
                    HelpTextKey = ht.HelpTextKey,
                    CreatedAt = ht.CreatedAt,
                    CreatedUser = ht.CreatedUser,
                    UpdatedAt = ht.UpdatedAt,
                    UpdatedUser = ht.UpdatedUser

                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // SaveError receives the method label, the stack trace, the message and a fixed
                // description; the exception then goes on to the caller, so a failed lookup never
                // returns a value.
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetHelpTextByHelpTextID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Help Text By Help Text ID");
                throw ex;
            }

            return helpText;
        }

        /// <summary>
        /// Geting All Help Text
        /// </summary>
        /// <returns></returns>
        public IList<HelpTextModel> GetAllHelpText()
        {

            // Assigned only inside the try block; each path either returns it from there or
            // rethrows.
            List<HelpTextModel> helpTextList;
            try
            {
               // SqlQuery returns a DbSqlQuery, which is a plain enumerable, so Select and OrderBy
               // run in memory over every row the procedure returns, not in SQL. This method
               // applies no IsActive or IsSystem filter of its own. The list is sorted ascending
               // by HelpTextID: rows with IDs 7, 2 and 5 come back as 2, 5, 7.
               helpTextList = dataContext.HelpTextWithSecurityNames
                    .SqlQuery("dbo.GetAllHelpTextDetails"
                   )
                    .Select(ht => new HelpTextModel
                    {
                        HelpTextID = ht.HelpTextID,
                        SecurityKeyID = ht.SecurityKeyID,
                        SecurityKeyName = ht.SecurityKeyName,
                        DefaultEnValue = ht.DefaultEnValue,
                        DefaultNlValue = ht.DefaultNlValue,
                        OverrideEnValue = ht.OverrideEnValue,
                        OverrideNlValue = ht.OverrideNlValue,
                        IsSystem = ht.IsSystem,
                        HelpTextKey = ht.HelpTextKey,
                        IsActive = ht.IsActive,
                        CreatedAt = ht.CreatedAt,
                        CreatedUser = ht.CreatedUser,
                        UpdatedAt = ht.UpdatedAt,
                        UpdatedUser = ht.UpdatedUser

                    })
                    .OrderBy(h => h.HelpTextID)
                    .ToList();
                                 
                return helpTextList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetAllHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Help Text");
                throw ex;
            }
        }

        /// <summary>
        /// Adding New Help Text
        /// </summary>
        /// <param name="helpTextModel"></param>
        /// <returns></returns>
        public int AddNewHelpText(HelpTextModel helpTextModel)
        {
            try
            {
                // A new entity is filled field by field from the model rather than attaching the
                // model itself, so only the fields set here reach the store.
                HelpText helpText = new HelpText();
                // The ID is copied from the model as given; the value returned at the end is read
                // back from the entity after AddNew, so any key written during the add is what the
                // caller sees.
                helpText.HelpTextID = helpTextModel.HelpTextID;
                helpText.SecurityKeyID = helpTextModel.SecurityKeyID;
                helpText.DefaultNlValue = helpTextModel.DefaultNlValue;
                helpText.DefaultEnValue = helpTextModel.DefaultEnValue;
                helpText.OverrideNlValue = helpTextModel.OverrideNlValue;
                helpText.OverrideEnValue = helpTextModel.OverrideEnValue;
                helpText.IsSystem = helpTextModel.IsSystem;
                // A new help text is always active, whatever IsActive the model carries.
                helpText.IsActive = true;
                helpText.HelpTextKey = helpTextModel.HelpTextKey;
                helpText.CreatedUser = helpTextModel.CreatedUser;
                // CreatedAt uses the local server clock. UpdatedAt is not set on create, so it
                // keeps the entity's default until the first update.
                helpText.CreatedAt = DateTime.Now;
                helpText.UpdatedUser = helpTextModel.UpdatedUser;
                
                // A DbEntityValidationException raised during this inherited call is caught by the
                // first handler below and turned into a return value of 0 instead of an exception.
                AddNew(helpText);

                // Reached only when AddNew returned without throwing.
                return helpText.HelpTextID;
            }
            catch (DbEntityValidationException ex)
            {
                // Builds the text for the log entry, for example a header such as Entity of type
                // "HelpText" in state "Added" has the following validation errors:, followed by
                // one line per failed property such as - Property: "HelpTextKey", Error: and the
                // validator's message.
                var entityError = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    entityError = $"Entity of type \"{eve.Entry.Entity.GetType().Name}\" in state \"{eve.Entry.State}\" has the following validation errors:";
                    foreach (var ve in eve.ValidationErrors)
                    {
                        entityError += Environment.NewLine + $"- Property: \"{ve.PropertyName}\", Error: \"{ve.ErrorMessage}\"";
                        
                    }
                }
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/AddNewHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), entityError);
                // Validation failures are reported by value, not by exception, so callers must
                // treat 0 as a failed add.
                return 0;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with a fixed description and rethrown to the caller.
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/AddNewHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Help Text");
                throw ex;
            }

        }

        /// <summary>
        /// Updating Help Text
        /// </summary>
        /// <param name="helpTextModel"></param>
        /// <returns></returns>
        public bool UpdateHelpText(HelpTextModel helpTextModel)
        {
            try
            {
                // The entity is loaded through the context, so the changes below are made on a
                // tracked instance. Callers must pass the ID of an existing row: with no match
                // helpText is null, the first assignment throws, and the general handler logs and
                // rethrows.
                HelpText helpText = dataContext.HelpTexts.FirstOrDefault(ht => ht.HelpTextID == helpTextModel.HelpTextID);

                // Every editable field, IsActive included, is taken from the model, so a model
                // sent with IsActive false deactivates the row just as DeleteHelpText does.
                helpText.DefaultNlValue = helpTextModel.DefaultNlValue;
                helpText.DefaultEnValue = helpTextModel.DefaultEnValue;
                helpText.OverrideNlValue = helpTextModel.OverrideNlValue;
                helpText.OverrideEnValue = helpTextModel.OverrideEnValue;
                helpText.SecurityKeyID = helpTextModel.SecurityKeyID;
                helpText.IsSystem = helpTextModel.IsSystem;
                helpText.IsActive = helpTextModel.IsActive;
                helpText.HelpTextKey = helpTextModel.HelpTextKey;
                // CreatedUser is overwritten from the model while CreatedAt is left as stored, so
                // the caller must send the original creator back to keep it unchanged.
                helpText.CreatedUser = helpTextModel.CreatedUser;
                // UpdatedAt is stamped with the local server time on every successful update.
                helpText.UpdatedAt = DateTime.Now;
                helpText.UpdatedUser = helpTextModel.UpdatedUser;
                
                // Validation errors raised by this inherited call go to the first handler below
                // and become a false result.
                Update(helpText);

                // True means only that Update returned without throwing.
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // Same message layout as in AddNewHelpText: a header naming the entity type and
                // state, then one line per failed property.
                var entityError = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    entityError = $"Entity of type \"{eve.Entry.Entity.GetType().Name}\" in state \"{eve.Entry.State}\" has the following validation errors:";
                    foreach (var ve in eve.ValidationErrors)
                    {
                        entityError += Environment.NewLine + $"- Property: \"{ve.PropertyName}\", Error: \"{ve.ErrorMessage}\"";

                    }
                }
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/UpdateHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), entityError);
                // False signals a validation failure; other exceptions are rethrown instead, so a
                // false result always means validation.
                return false;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/UpdateHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Help Text");
                throw ex;
            }
        }

        /// <summary>
        /// Deleting Help Text
        /// </summary>
        /// <param name="helpTextId"></param>
        /// <returns></returns>
        public bool DeleteHelpText(int helpTextId)
        {
            try
            {

                // The inherited GetBy is given a predicate on HelpTextID; its result is checked
                // for null before use.
                var helpTexts = GetBy(ht => ht.HelpTextID == helpTextId);

                //Setting IsActive to False
                if (helpTexts != null)
                {
                    // The row is not removed: only IsActive is cleared and the entity saved
                    // through the inherited Update, so it stays readable by ID and stays in the
                    // procedure-based lists, which apply no IsActive filter here.
                    helpTexts.IsActive = false;
                    //Setting updates to object
                    Update(helpTexts);
                }

                // True is returned whether or not a row was found, so an unknown ID is not
                // reported to the caller.
                return true;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/DeleteHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Help Text");
                throw ex;
            }
        }

        /// <summary>
        /// Checking Is Help Text Key Exists Or Not
        /// </summary>
        /// <param name="helpTextId"></param>
        /// <param name="helpTextKey"></param>
        /// <returns></returns>
        public bool IsHelpTextKeyExists(int helpTextId, string helpTextKey)
        {
            try
            {
                // The row being edited is excluded, so saving a help text under its own key is not
                // a clash. For example, with ID 5 and key X the result is true only when a
                // different row already uses X; passing an ID that no row has checks the key
                // against all rows.
                return GetifAny(ht => (ht.HelpTextID != helpTextId) && (ht.HelpTextKey == helpTextKey));
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/IsHelpTextKeyExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Help Text Key Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Geting Help Text By Security Key ID
        /// </summary>
        /// <param name="securityKryId"></param>
        /// <returns></returns>
        public IList<HelpTextModel> GetHelpTextBySecurityKeyID(int securityKryId)
        {
            List<HelpTextModel> helpTextList;
            try
            {
                // Runs the same procedure as GetAllHelpText and filters in memory: only rows with
                // the given SecurityKeyID and IsSystem false are kept, so system help texts never
                // appear here even when their key matches. IsActive is not filtered. OrderBy in
                // LINQ to Objects is stable, so rows with the same SecurityKeyName keep the order
                // the procedure returned them in.
                helpTextList = dataContext.HelpTextWithSecurityNames
                    .SqlQuery("dbo.GetAllHelpTextDetails")
                    .Where(ht => ht.SecurityKeyID == securityKryId && ht.IsSystem == false)
                    .Select(ht => new HelpTextModel
                    {
                        HelpTextID = ht.HelpTextID,
                        SecurityKeyID = ht.SecurityKeyID,
                        SecurityKeyName = ht.SecurityKeyName,
                        DefaultEnValue = ht.DefaultEnValue,
                        DefaultNlValue = ht.DefaultNlValue,
                        OverrideEnValue = ht.OverrideEnValue,
                        OverrideNlValue = ht.OverrideNlValue,
                        IsSystem = ht.IsSystem,
                        HelpTextKey = ht.HelpTextKey,
                        IsActive = ht.IsActive,
                        CreatedAt = ht.CreatedAt,
                        CreatedUser = ht.CreatedUser,
                        UpdatedAt = ht.UpdatedAt,
                        UpdatedUser = ht.UpdatedUser

                    })
                    .OrderBy(h => h.SecurityKeyName).ToList();

                return helpTextList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetHelpTextBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Help Text By Security Key ID");
                throw ex;
            }
        }

        /// <summary>
        /// Updating Help Text Module
        /// </summary>
        /// <param name="helpTextModel"></param>
        /// <returns></returns>
        public bool UpdateHelpTextModule(HelpTextModel helpTextModel)
        {
            try
            {
                // As in UpdateHelpText, the ID must match an existing row; otherwise the
                // assignments below throw and the general handler logs and rethrows.
                HelpText helptext = dataContext.HelpTexts.FirstOrDefault(ht => ht.HelpTextID == helpTextModel.HelpTextID);
                // Unlike UpdateHelpText, this leaves DefaultNlValue, DefaultEnValue and IsActive
                // as stored and changes only the override values, security key, system flag, key
                // and audit fields.
                helptext.OverrideNlValue = helpTextModel.OverrideNlValue;
                helptext.OverrideEnValue = helpTextModel.OverrideEnValue;
                helptext.SecurityKeyID = helpTextModel.SecurityKeyID;
                helptext.IsSystem = helpTextModel.IsSystem;
                helptext.HelpTextKey = helpTextModel.HelpTextKey;
                // CreatedUser again comes from the model, so the original creator must be sent
                // back to be kept.
                helptext.CreatedUser = helpTextModel.CreatedUser;
                helptext.UpdatedAt = DateTime.Now;
                helptext.UpdatedUser = helpTextModel.UpdatedUser;
                
                // A validation failure here is logged in the first handler below and returned as
                // false.
                Update(helptext);

                return true;
            }
            catch (DbEntityValidationException ex)
            {
                var entityError = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    entityError = $"Entity of type \"{eve.Entry.Entity.GetType().Name}\" in state \"{eve.Entry.State}\" has the following validation errors:";
                    foreach (var ve in eve.ValidationErrors)
                    {
                        entityError += Environment.NewLine + $"- Property: \"{ve.PropertyName}\", Error: \"{ve.ErrorMessage}\"";

                    }
                }
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/UpdateHelpTextModule", ex.StackTrace.ToString(), ex.Message.ToString(), entityError);
                // Only validation failures end in false; everything else is rethrown by the next
                // handler.
                return false;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/UpdateHelpTextModule", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update_FlexChartSetting Help Text Module");
                throw ex;
            }
        }

        /// <summary>
        /// Getting All User Which Are Assigned to Help Text by Helt Text ID
        /// </summary>
        /// <param name="helpTextID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserAssignToHelpText(int helpTextID)
        {
            IList<UserModel> userList;

            try
            {
                // This stays an IQueryable and is never materialised, so Contains below is
                // translated into a subquery inside the same SQL statement as the user query;
                // nothing is sent to the database until ToList.
                var helpTextPermissions = dataContext.HelpTextPemissions
                   .Where(helpTextPermission => helpTextPermission.HelpTextID == helpTextID)
                   .Select(helpTextPermission => helpTextPermission.UserID);

                // Selects users who have at least one permission row for this help text, whatever
                // their SecuritySettingID, each reduced to ID, user name and display name.
                var user = dataContext.Users
                    .Where(users => helpTextPermissions.Contains(users.UserID))
                    .Select(users => new UserModel { UserID = users.UserID, UserName = users.UserName, DisplayName = users.DisplayName });

                // Union works as a SQL UNION, so a user found by both queries is returned only
                // once. It also adds every user joined to a permission row for this help text whose
                // SecuritySettingID is 2.
                userList = user.Union(from users in dataContext.Users
                                join rp in dataContext.HelpTextPemissions on users.UserID equals rp.UserID
                                where rp.SecuritySettingID == 2 && rp.HelpTextID == helpTextID
                                select new UserModel
                                {
                                    // Both halves of the union set the same three UserModel
                                    // members in the same order; Entity Framework rejects a union
                                    // whose two initializations of one type differ, so any member
                                    // added here must be added to the first projection too.
                                    UserID = users.UserID,
                                    UserName = users.UserName,
                                    DisplayName = users.DisplayName
                                })
                                .OrderBy(u => u.DisplayName)
                                .ToList();
                // Users come back sorted by DisplayName after duplicates are removed by the union.
                return userList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetUserAssignToHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To HelpText");
                throw ex;
            }
        }

        /// <summary>
        /// Getting All User Which Have Not Assigned to Help Text by Helt Text ID
        /// </summary>
        /// <param name="helpTextID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserNotAssignToHelpText(int helpTextID)
        {
            IList<UserModel> userList;

            try
            {
                // Same subquery as in GetUserAssignToHelpText; it is not materialised and is
                // reused in both halves of the union below.
                var helpTextPermissions = dataContext.HelpTextPemissions
                   .Where(helpTextPermission => helpTextPermission.HelpTextID == helpTextID)
                   .Select(helpTextPermission => helpTextPermission.UserID);

                // Keeps users with no permission row for this help text; a user whose rows all
                // belong to other help texts is included.
                var user = dataContext.Users
                   .Where(users => !helpTextPermissions.Contains(users.UserID))
                   .Select(users => new UserModel
                   {
                       UserID = users.UserID,
                       UserName = users.UserName,
                       DisplayName = users.DisplayName
                   });

                // The second query adds users with SecuritySettingID 2 rows, but only those with
                // no permission row for this help text.
                userList = user.Union(from users in dataContext.Users
                            join rp in dataContext.HelpTextPemissions on users.UserID equals rp.UserID
                            where rp.SecuritySettingID == 2 && !helpTextPermissions.Contains(users.UserID)
                            select new UserModel
                            {
                                // Member order here must match the first projection for the union
                                // to be accepted.
                                UserID = users.UserID,
                                UserName = users.UserName,
                                DisplayName = users.DisplayName
                            })
                                .OrderBy(u => u.DisplayName)
                                .ToList();

                // The combined list is sorted by DisplayName, with each user present once.
                return userList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetUserNotAssignToHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Help Text");
                throw ex;
            }

        }

        /// <summary>
        /// Getting All Group Which Are Assigned to Help Text by Helt Text ID
        /// </summary>
        /// <param name="helpTextID"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupAssignToHelpText(int helpTextID)
        {
            IList<GroupModel> groupList;

            try
            {
                // Unlike the user lookups, the group IDs are read with ToList first, so the group
                // query below receives them as a constant list in its SQL. A permission row with
                // no group contributes a null entry to this list.
                List<int?> helptextPermissions = dataContext.HelpTextPemissions
                    .Where(helptextPermission => helptextPermission.HelpTextID == helpTextID)
                    .Select(helptextPermission => helptextPermission.GroupID).ToList();

                // Groups named in any permission row for this help text, whatever its
                // SecuritySettingID, projected with all seven GroupModel members.
                var group = dataContext.Groups
                    .Where(groups => helptextPermissions.Contains(groups.GroupID))
                    .Select(groups => new GroupModel
                    {
                        GroupID = groups.GroupID,
                        GroupName = groups.GroupName,
                        CreatedUser = groups.CreatedUser,
                        UpdatedUser = groups.UpdatedUser,
                        CreatedAt = groups.CreatedAt,
                        UpdatedAt = groups.UpdatedAt,
                        IsDimensionsGroup = groups.IsDimensionsGroup
                    });

                // The union is sent to SQL as a UNION, which drops rows equal in all seven
                // projected columns, so a group matched by both halves appears once. The result is
                // then sorted by GroupName.
                groupList = group.Union(from groups in dataContext.Groups
                    join rp in dataContext.HelpTextPemissions on groups.GroupID equals rp.GroupID
                    where rp.SecuritySettingID == 2 && rp.HelpTextID == helpTextID
                             select new GroupModel
                             {
                                 // The seven members must be set in the same order as in the first
                                 // projection, or Entity Framework will not build the union.
                                 GroupID = groups.GroupID,
                                 GroupName = groups.GroupName,
                                 CreatedUser = groups.CreatedUser,
                                 UpdatedUser = groups.UpdatedUser,
                                 CreatedAt = groups.CreatedAt,
                                 UpdatedAt = groups.UpdatedAt,
                                 IsDimensionsGroup = groups.IsDimensionsGroup
                             }).OrderBy(g => g.GroupName).ToList();

                // An empty list comes back when no permission row for this help text names a
                // group.
                return groupList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetGroupNotAssignToHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To HelpText");
                throw ex;
            }

        }

        /// <summary>
        /// Getting All Group Which Have Not Assigned to Help Text by Helt Text ID
        /// </summary>
        /// <param name="helpTextID"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupNotAssignToHelpText(int helpTextID)
        {
            IList<GroupModel> groupList;

            try
            {
                // Materialised into a constant list exactly as in GetGroupAssignToHelpText, then
                // used by both halves of the union below.
                List<int?> helptextPermissions = dataContext.HelpTextPemissions
                   .Where(helptextPermission => helptextPermission.HelpTextID == helpTextID)
                   .Select(helptextPermission => helptextPermission.GroupID).ToList();

                // Keeps groups with no permission row for this help text, including groups whose
                // rows all belong to other help texts.
                var group = dataContext.Groups
                    .Where(groups => !helptextPermissions.Contains(groups.GroupID))
                    .Select(groups => new GroupModel
                    {
                        GroupID = groups.GroupID,
                        GroupName = groups.GroupName,
                        CreatedUser = groups.CreatedUser,
                        UpdatedUser = groups.UpdatedUser,
                        CreatedAt = groups.CreatedAt,
                        UpdatedAt = groups.UpdatedAt,
                        IsDimensionsGroup = groups.IsDimensionsGroup
                    });

                // The union adds groups joined to a permission row with SecuritySettingID 2, but
                // only those with no permission row for this help text.
                groupList = group.Union(from groups in dataContext.Groups
                             join rp in dataContext.HelpTextPemissions on groups.GroupID equals rp.GroupID
                             where rp.SecuritySettingID == 2 && !helptextPermissions.Contains(groups.GroupID)
                             select new GroupModel
                             {
                                 // Member order must match the first projection for the union to
                                 // be accepted.
                                 GroupID = groups.GroupID,
                                 GroupName = groups.GroupName,
                                 CreatedUser = groups.CreatedUser,
                                 UpdatedUser = groups.UpdatedUser,
                                 CreatedAt = groups.CreatedAt,
                                 UpdatedAt = groups.UpdatedAt,
                                 IsDimensionsGroup = groups.IsDimensionsGroup
                             }).OrderBy(g => g.GroupName).ToList();

                // Sorted by GroupName, each group once.
                return groupList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetGroupNotAssignToHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To HelpText");
                throw ex;
            }

        }

        /// <summary>
        /// Getting All Role Which Are Assigned to Help Text by Helt Text ID
        /// </summary>
        /// <param name="helpTextID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleAssignToHelpText(int helpTextID)
        {
            IList<RoleModel> roleList;

            try
            {
                // The same pattern applied to roles: the RoleID values of this help text's
                // permission rows are read into a constant list first, with null entries for rows
                // that name no role.
                List<int?> helptextPermissions = dataContext.HelpTextPemissions
                   .Where(helptextPermission => helptextPermission.HelpTextID == helpTextID)
                   .Select(helptextPermission => helptextPermission.RoleID).ToList();

                // Roles named in any permission row for this help text, whatever its
                // SecuritySettingID.
                var roles = dataContext.Roles
                    .Where(role => helptextPermissions.Contains(role.RoleID))
                    .Select(role => new RoleModel
                    {
                        RoleID = role.RoleID,
                        RoleName = role.RoleName,
                        CreatedUser = role.CreatedUser,
                        UpdatedUser = role.UpdatedUser,
                        CreatedAt = role.CreatedAt,
                        UpdatedAt = role.UpdatedAt,
                        IsDimensionsRole = role.IsDimensionsRole
                    });

                // Sent to SQL as a UNION, so a role matched by both halves is returned once; the
                // result is sorted by RoleName.
                roleList = roles.Union(from role in dataContext.Roles
                            join rp in dataContext.HelpTextPemissions on role.RoleID equals rp.RoleID
                            where rp.SecuritySettingID == 2 && rp.HelpTextID == helpTextID
                             select new RoleModel
                             {
                                 // The seven RoleModel members must be set in the same order as in
                                 // the first projection for the union to translate.
                                 RoleID = role.RoleID,
                                 RoleName = role.RoleName,
                                 CreatedUser = role.CreatedUser,
                                 UpdatedUser = role.UpdatedUser,
                                 CreatedAt = role.CreatedAt,
                                 UpdatedAt = role.UpdatedAt,
                                 IsDimensionsRole = role.IsDimensionsRole
                             })
                                .OrderBy(r => r.RoleName)
                                .ToList();

                // An empty list comes back when no permission row for this help text names a role.
                return roleList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetRoleNotAssignToHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To HelpText");
                throw ex;
            }
        }

        /// <summary>
        /// Getting All Role Which Have Not Assigned to Help Text by Helt Text ID
        /// </summary>
        /// <param name="helpTextID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleNotAssignToHelpText(int helpTextID)
        {
            IList<RoleModel> roleList;

            try
            {
                // Read into a constant list as in GetRoleAssignToHelpText and shared by both
                // halves of the union below.
                List<int?> helptextPermissions = dataContext.HelpTextPemissions
                   .Where(helptextPermission => helptextPermission.HelpTextID == helpTextID)
                   .Select(helptextPermission => helptextPermission.RoleID).ToList();

                // Keeps roles with no permission row for this help text, including roles whose
                // rows all belong to other help texts.
                var roles = dataContext.Roles
                    .Where(role => !helptextPermissions.Contains(role.RoleID))
                    .Select(role => new RoleModel
                    {
                        RoleID = role.RoleID,
                        RoleName = role.RoleName,
                        CreatedUser = role.CreatedUser,
                        UpdatedUser = role.UpdatedUser,
                        CreatedAt = role.CreatedAt,
                        UpdatedAt = role.UpdatedAt,
                        IsDimensionsRole = role.IsDimensionsRole
                    });

                // The second query adds roles with SecuritySettingID 2 rows, but only those with
                // no permission row for this help text.
                roleList = roles.Union(from role in dataContext.Roles
                            join rp in dataContext.HelpTextPemissions on role.RoleID equals rp.RoleID
                            where rp.SecuritySettingID == 2 && !helptextPermissions.Contains(role.RoleID)
                             select new RoleModel
                             {
                                 // Member order must match the first projection for the union to
                                 // be accepted.
                                 RoleID = role.RoleID,
                                 RoleName = role.RoleName,
                                 CreatedUser = role.CreatedUser,
                                 UpdatedUser = role.UpdatedUser,
                                 CreatedAt = role.CreatedAt,
                                 UpdatedAt = role.UpdatedAt,
                                 IsDimensionsRole = role.IsDimensionsRole
                             })
                                .OrderBy(r => r.RoleName)
                                .ToList();

                // Sorted by RoleName, each role once.
                return roleList;
            }
            catch (Exception ex)
            {
                var errLogger = new ErrorLogHandling();
                errLogger.SaveError("", "System", "HelpTextRepository/GetRoleNotAssignToHelpText", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To HelpText");
                throw ex;
            }
        }

    }
}
