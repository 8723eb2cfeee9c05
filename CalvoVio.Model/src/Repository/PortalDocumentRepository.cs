/*
 * Reads and writes portal document rows and the permission data linked to them, turning entity
 * rows and stored procedure results into PortalDocumentModel, UserModel, GroupModel and RoleModel
 * objects. Single-document reads and the permission lookups query dataContext through LINQ to
 * Entities. The document lists call stored procedures through SqlQuery and then filter and sort
 * the returned rows in memory. Writes copy model fields onto a PortalDocument entity and pass it
 * to the inherited AddNew or Update, and deletes only set flags, so rows stay in the table. Each
 * permission lookup first loads the document's permission ids into a list and then runs an IN or
 * NOT IN test against the users, groups or roles table. Most failures are logged through
 * ErrorLogHandling and rethrown, but the add and update methods log only validation failures, and
 * UpdatePortalDocument reports those as false instead of throwing.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.ErrorHanddling;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for PortalDocument entities over CalvoVioDBContext. dataContext, GetBy, AddNew
    /// and Update come from BaseRepository, and the methods here add model mapping, flag-based
    /// deletion and permission queries on top of them.
    /// </summary>
    public class PortalDocumentRepository : BaseRepository<PortalDocument, CalvoVioDBContext>, IPortalDocumentRepository
    {
        #region Inherited Methods

        /// <summary>
        /// Get Portal Document By Document ID.
        /// </summary>
        /// <param name="portaldocumentId"></param>
        /// <returns></returns>
        public PortalDocumentModel GetPortalDocumentByPortalDocumentID(int portaldocumentId)
        {
            // Stays null when no row has the given id, because FirstOrDefault yields null on an
            // empty result, so callers must check for null before using it.
            PortalDocumentModel returnValue;

            try
            {

                // The projection runs in the database and does not filter on IsDeleted or
                // IsActive, so a soft-deleted or inactive document is still returned by id.
                // DocumentTypeName is not set here, so it keeps the model's default value, unlike
                // in the list methods.
                returnValue = (from doc in dataContext.PortalDocuments
                               where doc.PortalDocumentID == portaldocumentId
                               select new PortalDocumentModel
                               {
                                   PortalDocumentID = doc.PortalDocumentID,
                                   DocumentName = doc.DocumentName,
                                   DocumentPath = doc.DocumentPath,
                                   IsActive = doc.IsActive,
                                   CreatedUser = doc.CreatedUser,
                                   UpdatedUser = doc.UpdatedUser,
                                   CreatedAt = doc.CreatedAt,
                                   UpdatedAt = doc.UpdatedAt,
                                   FileName = doc.FileName,
                                   FolderID = doc.FolderID,
                                   IsDeleted = doc.IsDeleted,
                                   DocumentTypeID = doc.DocumentTypeID,
                                   DocumentGroupID = doc.DocumentGroupID,
                                   ValidUntil = doc.ValidUntil
                               }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                // A new logger is created for each failure. The entry records the method path,
                // stack trace and message as separate arguments.
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // The first two arguments are fixed values, so this log entry is not tied to the
                // calling user.
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetPortalDocumentByPortalDocumentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Portal Document By Portal Document ID");
                // Rethrown after logging, so the caller still sees the failure and gets no model.
                throw (ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Get All Portal Document
        /// </summary>
        /// <returns></returns>
        public IList<PortalDocumentModel> GetAllPortalDocument()
        {
            List<PortalDocumentModel> returnValue;
            try
            {
                // The procedure's rows are materialised as PortalDocumentWithOtherDatas entities.
                // The where and OrderBy below run in memory over all returned rows, because the
                // result of SqlQuery is enumerated rather than composed into SQL. The empty list
                // created here is replaced by the query result.
                returnValue = new List<PortalDocumentModel>();

                // Fetching the SP result
                returnValue = (from doc in dataContext.PortalDocumentWithOtherDatas.SqlQuery("dbo.GetAllPortalDocumentDetails")
                               where doc.IsDeleted == false
                               select new PortalDocumentModel
                               {
                                   PortalDocumentID = doc.PortalDocumentID,
                                   DocumentName = doc.DocumentName,
                                   DocumentPath = doc.DocumentPath,
                                   IsActive = doc.IsActive,
                                   CreatedUser = doc.CreatedUser,
                                   UpdatedUser = doc.UpdatedUser,
                                   CreatedAt = doc.CreatedAt,
                                   UpdatedAt = doc.UpdatedAt,
                                   FileName = doc.FileName,
                                   FolderID = doc.FolderID,
                                   IsDeleted = doc.IsDeleted,
                                   DocumentTypeID = doc.DocumentTypeID,
                                   DocumentGroupID = doc.DocumentGroupID,
                                   DocumentTypeName = doc.DocumentTypeName,
                                   ValidUntil = doc.ValidUntil,
                               }).OrderBy(p => p.DocumentName).ToList();

                // Names are sorted with the default string comparer of the current culture, so
                // with a typical culture "alpha" comes before "Beta" even though ordinal order
                // would put the capital first.
                return returnValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Same logging pattern as the single lookup, with this method's path as the
                // source.
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetAllPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Portal Document");
                throw (ex);

            }
        }

        /// <summary>
        /// Add New Portal Document
        /// </summary>
        /// <param name="portaldocumentModel"></param>
        public int AddNewPortalDocument(PortalDocumentModel portaldocumentModel)
        {
            // The entity is built field by field, so only the listed fields reach the table.
            // DocumentTypeName and TotalItems on the model are ignored when adding.
            PortalDocument portaldocument;


            try
            {
                portaldocument = new PortalDocument();
                // The key is copied from the model. If the key is store-generated, the value read
                // back after AddNew is the one assigned by the database.
                portaldocument.PortalDocumentID = portaldocumentModel.PortalDocumentID;
                // DocumentName, DocumentPath and FileName are copied as given, with no trimming or
                // checks here. Any length or required rules are enforced only when the entity is
                // validated on save.
                portaldocument.DocumentName = portaldocumentModel.DocumentName;
                portaldocument.IsActive = portaldocumentModel.IsActive;
                portaldocument.DocumentPath = portaldocumentModel.DocumentPath;
                portaldocument.FileName = portaldocumentModel.FileName;
                portaldocument.DocumentTypeID = portaldocumentModel.DocumentTypeID;
                portaldocument.DocumentGroupID = portaldocumentModel.DocumentGroupID;
                portaldocument.FolderID = portaldocumentModel.FolderID;

                portaldocument.CreatedUser = portaldocumentModel.CreatedUser;
                portaldocument.UpdatedUser = portaldocumentModel.UpdatedUser;
                // This uses local server time, not UTC. UpdatedAt stays unset until the first
                // update.
                portaldocument.CreatedAt = DateTime.Now;
                // New rows start as not deleted, whatever IsDeleted value the model carries.
                portaldocument.IsDeleted = false;
                // Null and non-null dates both end up as the model's value. The branch only makes
                // the null case explicit.
                if (portaldocumentModel.ValidUntil != null)
                {
                    portaldocument.ValidUntil = portaldocumentModel.ValidUntil;
                }
                else
                {
                    portaldocument.ValidUntil = null;
                }

                // AddNew is the inherited insert. A DbEntityValidationException raised while
                // saving is caught by the first catch below, and any other exception by the
                // second.
                this.AddNew(portaldocument);
                // Returns the key of the new row as read after AddNew has run.
                return portaldocument.PortalDocumentID;
            }

            catch (DbEntityValidationException dbEx)
            {

                // Builds a header with the entity type name and state, followed by one line per
                // property error, for example a header followed by - Property: "DocumentName",
                // Error: "...".
                var errorMessages = string.Empty;
                // The message is reset for each failing entity, so only the last entity's errors
                // reach the log.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLog = new ErrorLogHandling();
                // The built validation text goes in the last argument, where the other methods
                // pass a fixed description.
                errorLog.SaveError("", "System", "PortalDocumentRepository/AddNewPortalDocument", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Rethrown after logging, so the caller of AddNewPortalDocument gets the exception
                // and no id.
                throw dbEx;
            }

            catch (Exception ex)
            {
                // Any other failure is rethrown without a log entry.
                throw (ex);
            }
        }

        /// <summary>
        ///  Update Portal Document
        /// </summary>
        /// <param name="portaldocumentModel"></param>

        public bool UpdatePortalDocument(PortalDocumentModel portaldocumentModel)
        {
            PortalDocument portaldocument;
            try
            {
                // The row is loaded and tracked, so Update saves changes to an existing entity. An
                // unknown id returns null, and the next line then throws a NullReferenceException,
                // which goes to the general catch and is rethrown without being logged.
                portaldocument = dataContext.PortalDocuments.Where(docobj => docobj.PortalDocumentID == portaldocumentModel.PortalDocumentID).FirstOrDefault();
                // The key is set to the same value it was looked up by, so it does not change.
                portaldocument.PortalDocumentID = portaldocumentModel.PortalDocumentID;
                portaldocument.DocumentName = portaldocumentModel.DocumentName;
                portaldocument.DocumentPath = portaldocumentModel.DocumentPath;
                portaldocument.IsActive = portaldocumentModel.IsActive;
                // CreatedUser is overwritten from the model, so callers must send the original
                // creator back or it is replaced. CreatedAt is left untouched.
                portaldocument.CreatedUser = portaldocumentModel.CreatedUser;
                portaldocument.UpdatedUser = portaldocumentModel.UpdatedUser;
                // UpdatedAt takes the local server time of each call, so saving unchanged values
                // still moves it forward.
                portaldocument.UpdatedAt = DateTime.Now;
                portaldocument.FileName = portaldocumentModel.FileName;
                portaldocument.DocumentTypeID = portaldocumentModel.DocumentTypeID;
                portaldocument.DocumentGroupID = portaldocumentModel.DocumentGroupID;
                // DocumentTypeID, DocumentGroupID and FolderID are copied as given. Whether they
                // point at existing rows is left to the database when the change is saved.
                portaldocument.FolderID = portaldocumentModel.FolderID;

                // Saving through this method always clears the soft-delete flag, so updating a
                // deleted document restores it.
                portaldocument.IsDeleted = false;
                // A null ValidUntil in the model clears any expiry date already stored on the row.
                if (portaldocumentModel.ValidUntil != null)
                {
                    portaldocument.ValidUntil = portaldocumentModel.ValidUntil;
                }
                else
                {
                    portaldocument.ValidUntil = null;
                }
                // Update is the inherited save. Validation failures raised while saving are
                // handled by the first catch below.
                Update(portaldocument);

                // True is returned only when Update completes without throwing.
                return true;
            }

            catch (DbEntityValidationException dbEx)
            {
                // Each entity overwrites the message, so when several entities fail, only the last
                // entity's header and errors are logged.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PortalDocumentRepository/UpdatePortalDocument", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Validation failures are logged and reported as false instead of thrown, so
                // callers must check the result. All other failures still throw.
                return false;
            }

            catch (Exception ex)
            {
                // Rethrown without logging. This includes the NullReferenceException raised for an
                // unknown id.
                throw (ex);
            }
        }

        /// <summary>
        /// Delete Portal Document
        /// </summary>
        /// <param name="portaldocumentId"></param>
        public bool DeletePortalDocument(int portaldocumentId)
        {
            // portaldocumentData is the object whose flags change and is passed to Update. data
            // serves only to check that the row is present in the context's set.
            PortalDocument portaldocumentData;
            PortalDocument data;

            try
            {
                // The first lookup goes through the base repository. The second lookup below reads
                // the same key directly from the context, and the soft delete runs only when that
                // second lookup finds the row.
                portaldocumentData = GetBy(cp => cp.PortalDocumentID == portaldocumentId);


                // An id with no document skips everything and still returns true.
                if (portaldocumentData != null)
                {

                    // Searches by the id taken from the GetBy result, which equals
                    // portaldocumentId because GetBy matched on it.
                    data = dataContext.PortalDocuments.Where(cp => cp.PortalDocumentID== portaldocumentData.PortalDocumentID).FirstOrDefault();
                    if (data != null)
                    {
                        // A soft delete also deactivates the row, so the document drops out of
                        // both the active and the not-deleted filters.
                        portaldocumentData.IsDeleted = true;
                        portaldocumentData.IsActive = false;
                        // The flags are set on the GetBy result, not on data, and that object is
                        // passed to the inherited Update. UpdatedAt and UpdatedUser are not
                        // touched by a delete.
                        Update(portaldocumentData);
                    }
                    else
                    {
                        // False is returned only when GetBy finds the document but the direct
                        // query on dataContext does not.
                        return false;
                    }


                }
                // Reached both after a successful soft delete and when GetBy found nothing, so
                // true does not confirm that a row existed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Failures from either lookup or from Update are logged with this method's path
                // and then rethrown.
                errorLog.SaveError("", "System", "PortalDocumentRepository/DeletePortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Portal Document");
                throw (ex);

            }
        }
        /// <summary>
        /// Update Is Deleted Portal Document
        /// </summary>
        /// <param name="portaldocumentId"></param>
        public bool UpdateIsDeletedPortalDocument(int portaldocumentId)
        {
            PortalDocument portaldocument;
            try
            {
                // An unknown id yields null here. The next line then throws a
                // NullReferenceException, which is logged and rethrown below.
                portaldocument = dataContext.PortalDocuments.Where(l => l.PortalDocumentID == portaldocumentId).FirstOrDefault();
                // Only IsDeleted is set. Unlike DeletePortalDocument, IsActive and the audit
                // fields keep their stored values.
                portaldocument.IsDeleted = true;
                Update(portaldocument);
                // Returns true whenever Update returns without throwing. This method has no false
                // path.
                return true;
            }

            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PortalDocumentRepository/UpdateIsDeletedPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Portal Document");
                throw (ex);
            }
        }
        #endregion
        #region Get User list

        /// <summary>
        /// Get User Assign To Portal Document
        /// </summary>
        /// <param name="portalDocumentID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserAssignToPortalDocument(int portalDocumentID)
        {
            IList<UserModel> returnValue;
            List<UserModel> userAssign;
            try
            {
                // The permission user ids are loaded into memory first so that Contains below
                // becomes an IN list in the generated SQL. A document with many permission rows
                // makes that list longer.
                var portaldocumentPermissions = dataContext.PortalDocumentPermissions.Where(documentPermission => documentPermission.PortalDocumentID == portalDocumentID).Select(documentPermission => documentPermission.UserID).ToList();

                // Two queries are joined with Union, which becomes SQL UNION, so a user found by
                // both parts appears once. The first part matches the loaded id list, and the
                // second part joins users to this document's permission rows whose
                // SecuritySettingID equals 2. Entity Framework requires both parts to set the same
                // UserModel members in the same order, so a member added to one projection must be
                // added to the other in the same position.
                var userQuery = (from users in dataContext.Users
                             where portaldocumentPermissions.Contains(users.UserID)
                             select new UserModel
                             {
                                 UserID = users.UserID,
                                 UserName = users.UserName,
                                 HashedPassword = users.HashedPassword,
                                 PasswordSaltKey = users.PasswordSaltKey,
                                 CreatedAt = users.CreatedAt,
                                 UpdatedAt = users.UpdatedAt,
                                 EmailAddress = users.EmailAddress,
                                 DisplayName = users.DisplayName,
                                 PasswordResetRequired = users.PasswordResetRequired,
                                 isActive = users.isActive,
                                 PreferLanguage = users.PreferLanguage,
                                 ActivationDate = users.ActivationDate,
                                 ActivationCode = users.ActivationCode,
                                 IsDimensionUser = users.IsDimensionUser
                             }).Union(

                    dataContext.Users.Join(dataContext.PortalDocumentPermissions, users => users.UserID, fp => fp.UserID, (users, fp) => new { users, fp })
                    .Where(u => u.fp.SecuritySettingID == 2 && u.fp.PortalDocumentID == portalDocumentID)
                    .Select(u => new UserModel
                    {
                        UserID = u.users.UserID,
                        UserName = u.users.UserName,
                        HashedPassword = u.users.HashedPassword,
                        PasswordSaltKey = u.users.PasswordSaltKey,
                        CreatedAt = u.users.CreatedAt,
                        UpdatedAt = u.users.UpdatedAt,
                        EmailAddress = u.users.EmailAddress,
                        DisplayName = u.users.DisplayName,
                        PasswordResetRequired = u.users.PasswordResetRequired,
                        isActive = u.users.isActive,
                        PreferLanguage = u.users.PreferLanguage,
                        ActivationDate = u.users.ActivationDate,
                        ActivationCode = u.users.ActivationCode,
                        IsDimensionUser = u.users.IsDimensionUser
                    })
                 );
                // ToList sends the union and the DisplayName sort to the database as one query. If
                // the document has no permission rows, the IN test matches no users, and only
                // users from the second part could appear.
                userAssign = userQuery.OrderBy(u => u.DisplayName).ToList();
                returnValue = userAssign;
                return returnValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetUserAssignToPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Portal Document");
                throw (ex);
            }
        }

        /// <summary>
        /// Get User Not Assign To Portal Document
        /// </summary>
        /// <param name="portalDocumentID"></param>
        /// <returns></returns>
        public IList<UserModel> GetUserNotAssignToPortalDocument(int portalDocumentID)
        {
            IList<UserModel> returnValue;
            List<UserModel> userAssign;
            try
            {
                // Permission rows without a user can hold a null user id. Those nulls are part of
                // this in-memory list before the NOT IN test below runs.
                var portaldocumentPermissions = dataContext.PortalDocumentPermissions.Where(documentPermission => documentPermission.PortalDocumentID == portalDocumentID).Select(documentPermission => documentPermission.UserID).ToList();

                // Users with at least one permission row for the document are left out. A document
                // with no permission rows therefore lists every user. This query has no second
                // part, unlike the assigned list.
                var userQuery = (from users in dataContext.Users
                             where !portaldocumentPermissions.Contains(users.UserID)
                             select new UserModel
                             {
                                 UserID = users.UserID,
                                 UserName = users.UserName,
                                 HashedPassword = users.HashedPassword,
                                 PasswordSaltKey = users.PasswordSaltKey,
                                 CreatedAt = users.CreatedAt,
                                 UpdatedAt = users.UpdatedAt,
                                 EmailAddress = users.EmailAddress,
                                 DisplayName = users.DisplayName,
                                 PasswordResetRequired = users.PasswordResetRequired,
                                 isActive = users.isActive,
                                 PreferLanguage = users.PreferLanguage,
                                 ActivationDate = users.ActivationDate,
                                 ActivationCode = users.ActivationCode,
                                 IsDimensionUser = users.IsDimensionUser
                             });

                // Sorted by DisplayName in the database, then materialised by ToList.
                userAssign = userQuery.OrderBy(u => u.DisplayName).ToList();
                returnValue = userAssign;
                return returnValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetUserNotAssignToPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Portal Document");
                throw (ex);
            }
        }
        #endregion
        #region Get Group list

        /// <summary>
        /// Get Group Assign To Portal Document
        /// </summary>
        /// <param name="portalDocumentID"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupAssignToPortalDocument(int portalDocumentID)
        {
            IList<GroupModel> returnValue;
            List<GroupModel> groupAssign;
            try
            {
                // This works like the user lookup, but reads the group id of each permission row
                // for the document.
                var portaldocumentPermissions = dataContext.PortalDocumentPermissions.Where(documentPermission => documentPermission.PortalDocumentID == portalDocumentID).Select(documentPermission => documentPermission.GroupID).ToList();

                // Built the same way as the user union: SQL UNION removes duplicates, and both
                // parts must set the same GroupModel members in the same order. IsDimensionsGroup
                // is not set here, so assigned groups keep the model's default for it.
                var groupQuery = (from groups in dataContext.Groups
                              where portaldocumentPermissions.Contains(groups.GroupID)
                              select new GroupModel
                              {
                                  GroupID = groups.GroupID,
                                  GroupName = groups.GroupName,
                                  CreatedUser = groups.CreatedUser,
                                  UpdatedUser = groups.UpdatedUser,
                                  CreatedAt = groups.CreatedAt,
                                  UpdatedAt = groups.UpdatedAt
                              }).Union(

                    dataContext.Groups.Join(dataContext.PortalDocumentPermissions, groups => groups.GroupID, rp => rp.GroupID, (groups, rp) => new { groups, rp })
                    .Where(g => g.rp.SecuritySettingID == 2 && g.rp.PortalDocumentID == portalDocumentID)
                    .Select(g => new GroupModel
                    {
                        GroupID = g.groups.GroupID,
                        GroupName = g.groups.GroupName,
                        CreatedUser = g.groups.CreatedUser,
                        UpdatedUser = g.groups.UpdatedUser,
                        CreatedAt = g.groups.CreatedAt,
                        UpdatedAt = g.groups.UpdatedAt
                    })
                 );

                // The union and the sort by GroupName run as a single database query.
                groupAssign = groupQuery.OrderBy(g => g.GroupName).ToList();
                returnValue = groupAssign;
                return returnValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetGroupAssignToPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Assign To Portal Document");
                throw (ex);
            }
        }

        /// <summary>
        /// Get Group Not Assign To Portal Document
        /// </summary>
        /// <param name="portalDocumentID"></param>
        /// <returns></returns>
        public IList<GroupModel> GetGroupNotAssignToPortalDocument(int portalDocumentID)
        {
            IList<GroupModel> returnValue;
            List<GroupModel> groupAssign;
            try
            {
                // Loads the group id of each permission row on the document. Repeated ids in the
                // list do not change the NOT IN result.
                var portaldocumentPermissions = dataContext.PortalDocumentPermissions.Where(documentPermission => documentPermission.PortalDocumentID == portalDocumentID).Select(documentPermission => documentPermission.GroupID).ToList();

                // Groups whose id appears in the list are excluded. Unlike the assigned list, this
                // projection also fills IsDimensionsGroup.
                var groupQuery = (from groups in dataContext.Groups
                              where !portaldocumentPermissions.Contains(groups.GroupID)
                              select new GroupModel
                              {
                                  GroupID = groups.GroupID,
                                  GroupName = groups.GroupName,
                                  CreatedUser = groups.CreatedUser,
                                  UpdatedUser = groups.UpdatedUser,
                                  CreatedAt = groups.CreatedAt,
                                  UpdatedAt = groups.UpdatedAt,
                                  IsDimensionsGroup = groups.IsDimensionsGroup

                              });

                // Sorted by GroupName in the database before being materialised.
                groupAssign = groupQuery.OrderBy(g => g.GroupName).ToList();
                returnValue = groupAssign;
                return returnValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetGroupNotAssignToPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To Portal Document");
                throw (ex);
            }
        }
        #endregion

        #region Get Role list

        /// <summary>
        /// Get Role Assign To Portal Document
        /// </summary>
        /// <param name="portalDocumentID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleAssignToPortalDocument(int portalDocumentID)
        {
            IList<RoleModel> returnValue;
            List<RoleModel> roleAssign;
            try
            {
                // Same approach as the user and group lookups, but the role id of each permission
                // row is loaded.
                var portaldocumentPermissions = dataContext.PortalDocumentPermissions.Where(documentPermission => documentPermission.PortalDocumentID == portalDocumentID).Select(documentPermission => documentPermission.RoleID).ToList();

                // The first part matches the loaded role ids, and the second part joins roles to
                // this document's permission rows whose SecuritySettingID equals 2. The two parts
                // are combined with SQL UNION and must set the same RoleModel members in the same
                // order. IsDimensionsRole is not set, so it keeps the model's default.
                var roles = (from role in dataContext.Roles
                             where portaldocumentPermissions.Contains(role.RoleID)
                             select new RoleModel
                             {
                                 RoleID = role.RoleID,
                                 RoleName = role.RoleName,
                                 CreatedUser = role.CreatedUser,
                                 UpdatedUser = role.UpdatedUser,
                                 CreatedAt = role.CreatedAt,
                                 UpdatedAt = role.UpdatedAt
                             }).Union(

            dataContext.Roles.Join(dataContext.PortalDocumentPermissions, role => role.RoleID, rp => rp.RoleID, (role, rp) => new { role, rp })
            .Where(r => r.rp.SecuritySettingID == 2 && r.rp.PortalDocumentID == portalDocumentID)
            .Select(r => new RoleModel
            {
                RoleID = r.role.RoleID,
                RoleName = r.role.RoleName,
                CreatedUser = r.role.CreatedUser,
                UpdatedUser = r.role.UpdatedUser,
                CreatedAt = r.role.CreatedAt,
                UpdatedAt = r.role.UpdatedAt
            })
         );

            // The union and the sort by RoleName run in one query when ToList enumerates it.
            roleAssign = roles.OrderBy(r => r.RoleName).ToList();
            returnValue = roleAssign;
            return returnValue;
        }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetRoleAssignToPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Assign To Portal Document");
                throw (ex);
            }
        }

        /// <summary>
        /// Get Role Not Assign To Portal Document
        /// </summary>
        /// <param name="portalDocumentID"></param>
        /// <returns></returns>
        public IList<RoleModel> GetRoleNotAssignToPortalDocument(int portalDocumentID)
        {
            IList<RoleModel> returnValue;
            List<RoleModel> roleAssign;
            try
            {
                // Loads the role id of each permission row for the document, to be used in the NOT
                // IN test below.
                var portaldocumentPermissions = dataContext.PortalDocumentPermissions.Where(documentPermission => documentPermission.PortalDocumentID == portalDocumentID).Select(documentPermission => documentPermission.RoleID).ToList();
                // Roles with a permission row for the document are excluded, and a document
                // without permission rows lists every role. This projection also fills
                // IsDimensionsRole.
                var roles = (from role in dataContext.Roles
                             where !portaldocumentPermissions.Contains(role.RoleID)
                             select new RoleModel
                             {
                                 RoleID = role.RoleID,
                                 RoleName = role.RoleName,
                                 CreatedUser = role.CreatedUser,
                                 UpdatedUser = role.UpdatedUser,
                                 CreatedAt = role.CreatedAt,
                                 UpdatedAt = role.UpdatedAt,
                                 IsDimensionsRole = role.IsDimensionsRole
                             });
                // Sorted by RoleName in the database, then materialised.
                roleAssign = roles.OrderBy(r => r.RoleName).ToList();
                returnValue = roleAssign;
                return returnValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Logged with this method's path and rethrown, matching the other permission
                // lookups.
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetRoleNotAssignToPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To Portal Document");
                throw (ex);
            }
        }
        #endregion

        #region Portal Document List
        /// <summary>
        /// Get All Portal Document List
        /// </summary>
        /// <returns></returns>
        public IList<PortalDocumentModel> GetAllPortalDocumentList(string documentName, int?documentId, bool? status, string userDocumentPermission, int? PageNo, int? PageSize )
        {
            // Each branch below replaces this list with the procedure result, so it stays empty
            // only when the procedure returns no rows.
            List<PortalDocumentModel> returnValue;
            // procName is a value passed to the procedure as @p0, not the name of the procedure.
            // Every branch calls dbo.GetAllPortalDocumentList.
            string procName = null;
            try
            {
                returnValue = new List<PortalDocumentModel>();

                // The permission string picks one of three modes, passed to the procedure as its
                // first argument. A null string lists documents with no permission filter, a
                // string containing "9999" uses the mode without group permission, and any other
                // string is treated as a comma-separated permission list.
                if (userDocumentPermission == null)
                {
                    // Arguments are bound by position: @p0 procName, @p1 documentName, @p2 status,
                    // @p3 documentId, @p4 userDocumentPermission, @p5 PageNo, @p6 PageSize. status
                    // comes before documentId here, unlike in the method's parameter list, so the
                    // order must match the procedure's parameters exactly.
                    procName = "GetALLPortalDocument";

                    // Fetching the SP result
                    returnValue = (from doc in dataContext.PortalDocumentDatas.SqlQuery("dbo.GetAllPortalDocumentList @p0,@p1,@p2,@p3,@p4,@p5,@p6", procName, documentName,
                        status,
                        documentId,
                        userDocumentPermission,
                        PageNo,
                        PageSize
                        )
                                   select new PortalDocumentModel
                                   {
                                       // TotalItems is copied from each row as the procedure
                                       // returns it. The C# code does not count rows.
                                       PortalDocumentID = doc.PortalDocumentID,
                                       DocumentName = doc.DocumentName,
                                       DocumentPath = doc.DocumentPath,
                                       IsActive = doc.IsActive,
                                       CreatedUser = doc.CreatedUser,
                                       UpdatedUser = doc.UpdatedUser,
                                       CreatedAt = doc.CreatedAt,
                                       UpdatedAt = doc.UpdatedAt,
                                       FileName = doc.FileName,
                                       FolderID = doc.FolderID,
                                       IsDeleted = doc.IsDeleted,
                                       DocumentTypeID = doc.DocumentTypeID,
                                       DocumentGroupID = doc.DocumentGroupID,
                                       DocumentTypeName = doc.DocumentTypeName,
                                       ValidUntil = doc.ValidUntil,
                                       TotalItems = doc.TotalItems
                                   }).OrderBy(p => p.DocumentName).ToList();
                }
                else if (userDocumentPermission.Contains("9999"))
                {
                    // Contains is a substring test, so both "9999" and "19999,3," select this
                    // mode. The string is passed on unchanged, trailing comma included.
                    procName = "GetALLRecordWithoutGroupPermission";

                    // Fetching the SP result
                    returnValue = (from doc in dataContext.PortalDocumentDatas.SqlQuery("dbo.GetAllPortalDocumentList @p0,@p1,@p2,@p3,@p4,@p5,@p6", procName, documentName,
                        status,
                        documentId,
                        userDocumentPermission,
                        PageNo,
                        PageSize
                        )
                                   select new PortalDocumentModel
                                   {
                                       PortalDocumentID = doc.PortalDocumentID,
                                       DocumentName = doc.DocumentName,
                                       DocumentPath = doc.DocumentPath,
                                       IsActive = doc.IsActive,
                                       CreatedUser = doc.CreatedUser,
                                       UpdatedUser = doc.UpdatedUser,
                                       CreatedAt = doc.CreatedAt,
                                       UpdatedAt = doc.UpdatedAt,
                                       FileName = doc.FileName,
                                       FolderID = doc.FolderID,
                                       IsDeleted = doc.IsDeleted,
                                       DocumentTypeID = doc.DocumentTypeID,
                                       DocumentGroupID = doc.DocumentGroupID,
                                       DocumentTypeName = doc.DocumentTypeName,
                                       ValidUntil = doc.ValidUntil,
                                       TotalItems = doc.TotalItems
                                   }).OrderBy(p => p.DocumentName).ToList();
                }
                else if (userDocumentPermission != null)
                {
                    // Reached for any non-null string that does not contain "9999", so the null
                    // test above always holds at this point. TrimEnd removes every trailing comma,
                    // so "4,12," and "4,12,," both become "4,12", and a string of only commas
                    // becomes empty.
                    procName = "GetALLRecordGroupPermission";

                    //Remove last comma in permission list
                    userDocumentPermission = userDocumentPermission.TrimEnd(',');

                    // Fetching the SP result
                    returnValue = (from doc in dataContext.PortalDocumentDatas.SqlQuery("dbo.GetAllPortalDocumentList @p0,@p1,@p2,@p3,@p4,@p5,@p6", procName, documentName,
                        status,
                        documentId,
                        userDocumentPermission,
                        PageNo,
                        PageSize
                        )
                                   select new PortalDocumentModel
                                   {
                                       PortalDocumentID = doc.PortalDocumentID,
                                       DocumentName = doc.DocumentName,
                                       DocumentPath = doc.DocumentPath,
                                       IsActive = doc.IsActive,
                                       CreatedUser = doc.CreatedUser,
                                       UpdatedUser = doc.UpdatedUser,
                                       CreatedAt = doc.CreatedAt,
                                       UpdatedAt = doc.UpdatedAt,
                                       FileName = doc.FileName,
                                       FolderID = doc.FolderID,
                                       IsDeleted = doc.IsDeleted,
                                       DocumentTypeID = doc.DocumentTypeID,
                                       DocumentGroupID = doc.DocumentGroupID,
                                       DocumentTypeName = doc.DocumentTypeName,
                                       ValidUntil = doc.ValidUntil,
                                       TotalItems = doc.TotalItems
                                   }).OrderBy(p => p.DocumentName).ToList();
                }

                // The DocumentName sort in each branch runs in memory on the rows the procedure
                // returned. When paging is used, it orders only the rows of the returned page.
                return returnValue;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLog = new ErrorLogHandling();
                // Failures from any of the three modes are logged with this method's path and
                // rethrown.
                errorLog.SaveError("", "System", "PortalDocumentRepository/GetAllPortalDocumentList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllPortalDocumentList");
                throw (ex);

            }
        }
        #endregion
    }
}
