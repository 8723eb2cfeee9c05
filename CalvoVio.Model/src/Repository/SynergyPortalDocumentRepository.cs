/*
 * Reads and writes portal document rows and their tag and permission links through the Entity
 * Framework context inherited from BaseRepository, projecting entities into
 * SynergyPortalDocumentModel, UserModel, GroupModel and RoleModel objects. Writes build or load a
 * SynergyPortalDocument, hand it to the base AddNew or Update, then stage DocumentTag rows on the
 * same context and commit them with one SaveChanges. Deletion is soft: rows are flagged IsDeleted
 * rather than removed, and only the full document list filters on that flag. Permission lookups
 * first pull the IDs linked to a document from DocumentPermissions into memory and then query
 * Users, Groups or Roles against that list. Query and delete methods log any exception through
 * ErrorLogHandling and rethrow it, while the add, update and attachment methods log only entity
 * validation errors, rethrowing them on add and returning false on update and attachment.
 */
#region Using Directives
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Inherits dataContext, AddNew, Update and GetBy from BaseRepository, typed on
    /// SynergyPortalDocument and CalvoVioDBContext; every method here reads and stages its changes
    /// on that one shared dataContext instance.
    /// </summary>
    public class SynergyPortalDocumentRepository : BaseRepository<SynergyPortalDocument, DAL.CalvoVioDBContext>, ISynergyPortalDocumentRepository
    {
        #region Get SynergyPortalDocument By ID
        /// <summary>
        /// Description:To get a SynergyPortalDocument by its ID
        /// </summary>
        public SynergyPortalDocumentModel GetSynergyPortalDocumentBySynergyPortalDocumentID(int synergyportaldocumentId)
        {
            try
            {
                // Filters by primary key and projects in the same query, so FirstOrDefault returns
                // null when no row has that ID. Soft-deleted rows are not excluded here, unlike
                // the full list. CategoryName comes from a correlated lookup on DocumentCategories
                // and is null when the category ID matches no row.
                var synergyportaldocument = dataContext.SynergyPortalDocuments.Where(synergyportaldoc => synergyportaldoc.SynergyPortalDocumentID == synergyportaldocumentId)
                   .Select(synergyportaldoc => new SynergyPortalDocumentModel()
                   {
                       SynergyPortalDocumentID = synergyportaldoc.SynergyPortalDocumentID,
                       DocumentName = synergyportaldoc.DocumentName,
                       DocumentCategoryID = synergyportaldoc.DocumentCategoryID,
                       CategoryName = dataContext.DocumentCategories.Where(docobj => docobj.DocumentCategoryID == synergyportaldoc.DocumentCategoryID).Select(docobj => docobj.CategoryName).FirstOrDefault(),
                       DocumentPath = synergyportaldoc.DocumentPath,
                       IsActive = synergyportaldoc.IsActive,
                       FileName = synergyportaldoc.FileName,
                       IsDeleted = synergyportaldoc.IsDeleted,
                       CreatedUser = synergyportaldoc.CreatedUser,
                       UpdatedUser = synergyportaldoc.UpdatedUser,
                       CreatedAt = synergyportaldoc.CreatedAt,
                       UpdatedAt = synergyportaldoc.UpdatedAt,
                       Description = synergyportaldoc.Description,
                       SynergyPortalFolderID = synergyportaldoc.SynergyPortalFolderID
                   }).FirstOrDefault();

                return synergyportaldocument;

            }
            catch (Exception ex)
            {
                // Logs the stack trace and message under a fixed source tag before the exception
                // is rethrown to the caller.
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetSynergyPortalDocumentBySynergyPortalDocumentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSynergyPortalDocumentBySynergyPortalDocumentID in SynergyPortalDocumentRepository");
                throw ex;
            }
        }
        #endregion

        #region Get All SynergyPortalDocument list
        /// <summary>
        /// Description:To get list of all SynergyPortalDocument
        /// </summary>
        public IList<SynergyPortalDocumentModel> GetAllSynergyPortalDocumentList()
        {
            try
            {
                List<SynergyPortalDocumentModel> synergyportaldocumentlist;
                // Returns only rows with IsDeleted false, inactive ones included, sorted by
                // DocumentName after projection. CategoryName is resolved per row by the same
                // correlated subquery as the by-ID lookup. An empty table yields an empty list
                // rather than null.
                synergyportaldocumentlist = dataContext.SynergyPortalDocuments.Where(synergyportaldoc => synergyportaldoc.IsDeleted == false).Select(synergyportaldoc => new SynergyPortalDocumentModel()
                          {
                              SynergyPortalDocumentID = synergyportaldoc.SynergyPortalDocumentID,
                              DocumentName = synergyportaldoc.DocumentName,
                              DocumentCategoryID = synergyportaldoc.DocumentCategoryID,
                              CategoryName = dataContext.DocumentCategories.Where(docobj => docobj.DocumentCategoryID == synergyportaldoc.DocumentCategoryID).Select(docobj => docobj.CategoryName).FirstOrDefault(),
                              DocumentPath = synergyportaldoc.DocumentPath,
                              IsActive = synergyportaldoc.IsActive,
                              IsDeleted = synergyportaldoc.IsDeleted,
                              FileName = synergyportaldoc.FileName,
                              CreatedUser = synergyportaldoc.CreatedUser,
                              UpdatedUser = synergyportaldoc.UpdatedUser,
                              CreatedAt = synergyportaldoc.CreatedAt,
                              UpdatedAt = synergyportaldoc.UpdatedAt,
                              Description = synergyportaldoc.Description,
                              SynergyPortalFolderID = synergyportaldoc.SynergyPortalFolderID

                          }).OrderBy(d => d.DocumentName).ToList();
                return synergyportaldocumentlist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetAllSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Synergy Portal Document in SynergyPortalDocumentRepository");
                throw ex;
            }
        }
        #endregion

        #region Synergy Portal Document Document table Add Operation
        /// <summary>
        /// Description:To Add New Synergy Portal Document.
        /// </summary>
        /// <param name="synergyportaldocumentModel"></param>
        public int AddNewSynergyPortalDocument(SynergyPortalDocumentModel synergyportaldocumentModel)
        {
            try
            {
                // Starts as an empty array, so a null or literal "null" tag string skips the tag
                // loop entirely.
                string[] DocumentTagIDs = new string[] { };
                if (synergyportaldocumentModel.DocumentTagIDs != null && synergyportaldocumentModel.DocumentTagIDs != "null")
                {
                    // Trailing commas are stripped before splitting, so "3,5,," becomes "3,5" and
                    // splits into "3" and "5". Inner empty entries, as in "3,,5", still reach the
                    // loop and are filtered there. The trimmed value is also written back onto the
                    // model the caller passed in.
                    synergyportaldocumentModel.DocumentTagIDs = synergyportaldocumentModel.DocumentTagIDs.TrimEnd(',');
                    DocumentTagIDs = synergyportaldocumentModel.DocumentTagIDs.Split(',');
                }

                // Copies the caller's fields onto a new entity. CreatedAt and IsDeleted are set
                // here rather than taken from the model, and UpdatedAt is left unset.
                SynergyPortalDocument synergyportaldocument = new SynergyPortalDocument();
                synergyportaldocument.DocumentName = synergyportaldocumentModel.DocumentName;
                synergyportaldocument.DocumentCategoryID = synergyportaldocumentModel.DocumentCategoryID;
                synergyportaldocument.IsActive = synergyportaldocumentModel.IsActive;
                synergyportaldocument.DocumentPath = synergyportaldocumentModel.DocumentPath;
                synergyportaldocument.FileName = synergyportaldocumentModel.FileName;
                synergyportaldocument.Description = synergyportaldocumentModel.Description;
                synergyportaldocument.CreatedUser = synergyportaldocumentModel.CreatedUser;
                synergyportaldocument.UpdatedUser = synergyportaldocumentModel.UpdatedUser;
                synergyportaldocument.SynergyPortalFolderID = synergyportaldocumentModel.SynergyPortalFolderID;
                synergyportaldocument.CreatedAt = DateTime.Now;
                synergyportaldocument.IsDeleted = false;
                // AddNew runs before the tags are built because each DocumentTag reads
                // synergyportaldocument.SynergyPortalDocumentID, so the tags rely on the new
                // document's key being assigned by this point.
                AddNew(synergyportaldocument);
                foreach (string tagID in DocumentTagIDs)
                {
                    // Skips empty and literal "null" entries. Any other entry must parse as an
                    // integer; otherwise Convert.ToInt32 throws, and the outer general catch
                    // rethrows it without logging.
                    if (tagID != "null" && tagID != "" && tagID != null)
                    {
                        var docTagID = Convert.ToInt32(tagID);
                        DocumentTag docTag = new DocumentTag();
                        docTag.SynergyPortalDocumentID = synergyportaldocument.SynergyPortalDocumentID;
                        docTag.TagID = docTagID;
                        dataContext.DocumentTags.Add(docTag);
                    }

                }
                // A single SaveChanges commits all staged DocumentTag rows together.
                dataContext.SaveChanges();

                return synergyportaldocument.SynergyPortalDocumentID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Formats the validation results as a header with the entity's type name and
                // state, followed by one "- Property" line per invalid property. It logs that text
                // with the stack trace, then rethrows so the caller still sees the failure.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/AddNewSynergyPortalDocument", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {

                // Other exceptions, including a FormatException from a non-numeric tag ID, are
                // rethrown without being logged.
                throw ex;
            }

        }
        #endregion

        #region Synergy Portal Document Add Form Document table Update Operation
        /// <summary>
        /// Description: To Edit Synergy Portal Document.
        /// </summary>
        /// <param name="synergyportaldocumentModel"></param>
        public bool UpdateSynergyPortalDocument(SynergyPortalDocumentModel synergyportaldocumentModel)
        {
            try
            {
                // Tag string parsing matches the add path: null or "null" gives an empty array,
                // trailing commas are trimmed, and the rest is split on commas.
                string[] DocumentTagIDs = new string[] { };
                if (synergyportaldocumentModel.DocumentTagIDs != null && synergyportaldocumentModel.DocumentTagIDs != "null")
                {
                    synergyportaldocumentModel.DocumentTagIDs = synergyportaldocumentModel.DocumentTagIDs.TrimEnd(',');
                    DocumentTagIDs = synergyportaldocumentModel.DocumentTagIDs.Split(',');
                }
                // Loads the entity by ID. The caller must pass an existing
                // SynergyPortalDocumentID, because a null result makes the first property
                // assignment throw.
                SynergyPortalDocument synergyportaldocument = dataContext.SynergyPortalDocuments.Where(docobj => docobj.SynergyPortalDocumentID == synergyportaldocumentModel.SynergyPortalDocumentID).FirstOrDefault();
                // DocumentName, DocumentPath and FileName keep their stored values when the model
                // leaves them null. FileName also keeps its value when the model holds the literal
                // "undefined", so a model that omits these leaves the stored file details in
                // place.
                if (synergyportaldocumentModel.DocumentName != null)
                {
                    synergyportaldocument.DocumentName = synergyportaldocumentModel.DocumentName;
                }

                // These fields are overwritten unconditionally, so a null Description in the model
                // clears the stored one. IsDeleted is forced back to false, so saving a
                // soft-deleted document through this method restores it.
                synergyportaldocument.DocumentCategoryID = synergyportaldocumentModel.DocumentCategoryID;
                synergyportaldocument.IsActive = synergyportaldocumentModel.IsActive;
                if (synergyportaldocumentModel.DocumentPath != null)
                {
                    synergyportaldocument.DocumentPath = synergyportaldocumentModel.DocumentPath;
                }
                if (synergyportaldocumentModel.FileName != null && synergyportaldocumentModel.FileName != "undefined")
                {
                    synergyportaldocument.FileName = synergyportaldocumentModel.FileName;
                }
                synergyportaldocument.Description = synergyportaldocumentModel.Description;
                synergyportaldocument.UpdatedUser = synergyportaldocumentModel.UpdatedUser;
                synergyportaldocument.UpdatedAt = DateTime.Now;
                synergyportaldocument.SynergyPortalFolderID = synergyportaldocumentModel.SynergyPortalFolderID;
                synergyportaldocument.IsDeleted = false;
                Update(synergyportaldocument);

                // Tags are replaced rather than merged: every existing DocumentTag for the
                // document is removed and the parsed list is added back. An empty or null tag
                // string therefore leaves the document with no tags. The removals and additions
                // are staged on the context and committed together by the SaveChanges below.
                var dctags = dataContext.DocumentTags.Where(r => r.SynergyPortalDocumentID == synergyportaldocument.SynergyPortalDocumentID).ToList();
                foreach (DocumentTag dctag in dctags)
                {
                    dataContext.DocumentTags.Remove(dctag);
                }

                // Filtering matches the add path: empty and "null" entries are skipped, and any
                // other non-integer entry throws.
                foreach (string tagID in DocumentTagIDs)
                {
                    if (tagID != "null" && tagID != "" && tagID != null)
                    {
                        var docTagID = Convert.ToInt32(tagID);
                        DocumentTag docTag = new DocumentTag();
                        docTag.SynergyPortalDocumentID = synergyportaldocument.SynergyPortalDocumentID;
                        docTag.TagID = docTagID;
                        dataContext.DocumentTags.Add(docTag);
                    }
                }
                dataContext.SaveChanges();
                // Returns true only once SaveChanges has completed; validation failures take the
                // false path below.
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation failures are logged with the formatted property errors and reported
                // as false instead of being rethrown, so callers must check the return value.
                var errorMessages = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/UpdateSynergyPortalDocument", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                return false;
            }
            catch (Exception ex)
            {
                // Any other exception, such as one from a missing document or an unparseable tag
                // ID, is rethrown unlogged.
                throw ex;
            }
        }
        #endregion

        #region Synergy Portal Document table Delete Operation
        /// <summary>
        /// Description: To Delete Synergy Portal Document.
        /// </summary>
        /// <param name="synergyportaldocumentId"></param>
        public bool DeleteSynergyPortalDocument(int synergyportaldocumentId)
        {
            try
            {

                // GetBy comes from the base repository and looks the row up by ID. When it finds
                // nothing, the method skips the update and still returns true.
                var synergyportaldocument = GetBy(cp => cp.SynergyPortalDocumentID == synergyportaldocumentId);
                if (synergyportaldocument != null)
                {
                    // A second lookup by the same ID, this time on dataContext; when it finds no
                    // row, the method returns false.
                    var docTagExists = dataContext.SynergyPortalDocuments.Where(cp => cp.SynergyPortalDocumentID == synergyportaldocument.SynergyPortalDocumentID).FirstOrDefault();
                    if (docTagExists != null)
                    {
                        // The row stays in place and is flagged deleted and inactive. That hides
                        // it from GetAllSynergyPortalDocumentList but not from the by-ID lookup.
                        synergyportaldocument.IsDeleted = true;
                        synergyportaldocument.IsActive = false;
                        Update(synergyportaldocument);
                    }
                    else
                    {
                        return false;
                    }

                }
                // Reached both after a soft delete and when GetBy found no row for the ID.
                return true;
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/DeleteSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Synergy Portal Document table Update Operation
        /// <summary>
        /// Description: To mark Synergy Portal Document as deleted.
        /// </summary>
        /// <param name="synergyportaldocumentId"></param>
        public bool UpdateIsDeletedSynergyPortalDocument(int synergyportaldocumentId)
        {

            try
            {
                // Flags the row deleted but leaves IsActive unchanged, unlike
                // DeleteSynergyPortalDocument. An unknown ID gives a null entity, and the
                // assignment then throws into the catch, which logs and rethrows.
                var synergyportaldocument = dataContext.SynergyPortalDocuments.Where(l => l.SynergyPortalDocumentID == synergyportaldocumentId).FirstOrDefault();
                synergyportaldocument.IsDeleted = true;
                Update(synergyportaldocument);
                return true;
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/UpdateIsDeletedSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Get User Assign To Synergy Portal Document
        /// <summary>
        /// Description:To Get User Assign to Synergy Portal Document
        /// </summary>
        /// <param name="synergyPortalDocumentID"></param>
        public IList<UserModel> GetUserAssignToSynergyPortalDocument(int synergyPortalDocumentID)
        {

            try
            {
                // Loads the UserID of every permission row for this document into memory,
                // including nulls from rows with no UserID. The list then filters Users by
                // membership in the query below.
                List<int?> documentPermissions = dataContext.DocumentPermissions.Where(documentPermission => documentPermission.SynergyPortalDocumentID == synergyPortalDocumentID)
                    .Select(documentPermission => documentPermission.UserID).ToList();

                // Users named in any permission row on the document form the first set. Union
                // merges in the users joined through rows with SecuritySettingID 2 and, as a set
                // operation, drops duplicate projections; the combined list is sorted by
                // DisplayName. Unlike the not-assigned query, IsDimensionUser is not checked here.
                List<UserModel> assignedUserList = dataContext.Users.Where(users => documentPermissions.Contains(users.UserID)).Select(users => new UserModel()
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
                })
                .Union(
                  from users in this.dataContext.Users
                  join fp in this.dataContext.DocumentPermissions on (int?)users.UserID equals fp.UserID
                  where fp.SecuritySettingID == 2 && fp.SynergyPortalDocumentID == synergyPortalDocumentID
                  select new UserModel
                  {
                      // This projection sets the same members in the same order as the first one,
                      // which LINQ to Entities requires before it will combine the two queries
                      // with Union.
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
                  }).OrderBy(u => u.DisplayName).ToList();

                return assignedUserList;
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetUserAssignToSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Assign To Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Get User Not Assign To Synergy Portal Document
        /// <summary>
        /// Description:To Get User Not Assign To Synergy Portal Document
        /// </summary>
        /// <param name="synergyPortalDocumentID"></param>
        public IList<UserModel> GetUserNotAssignToSynergyPortalDocument(int synergyPortalDocumentID)
        {

            try
            {
                // Builds the same per-document UserID list as the assigned query; users whose ID
                // appears in it are excluded below.
                List<int?> documentPermissions = dataContext.DocumentPermissions.Where(documentPermission => documentPermission.SynergyPortalDocumentID == synergyPortalDocumentID)
                    .Select(documentPermission => documentPermission.UserID).ToList();

                // Returns users with IsDimensionUser set and no permission row for this document,
                // ordered by DisplayName. It is the complement of the assigned list only among
                // users carrying that flag.
                return dataContext.Users.Where(users => !documentPermissions.Contains(users.UserID) && users.IsDimensionUser == true).Select(users => new UserModel()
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
                }).OrderBy(u => u.DisplayName).ToList();
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetUserNotAssignToSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get User Not Assign To Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Get Group Assign To Synergy Portal Document
        /// <summary>
        /// Description:To Get Group Assign to Synergy Portal Document
        /// </summary>
        /// <param name="synergyPortalDocumentID"></param>
        public IList<GroupModel> GetGroupAssignToSynergyPortalDocument(int synergyPortalDocumentID)
        {
            try
            {
                // Collects GroupID values from this document's permission rows; rows without a
                // group contribute nulls.
                List<int?> documentPermissions = dataContext.DocumentPermissions.Where(documentPermission => documentPermission.SynergyPortalDocumentID == synergyPortalDocumentID)
                    .Select(documentPermission => documentPermission.GroupID).ToList();

                // Returns groups named in any permission row for the document, combined through
                // Union with groups joined via rows with SecuritySettingID 2. The Union removes
                // duplicates, and the result is sorted by GroupName.
                List<GroupModel> assignedGroupList = dataContext.Groups.Where(groups => documentPermissions.Contains(groups.GroupID)).Select(groups => new GroupModel()
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt
                })
                 .Union(
                  from groups in this.dataContext.Groups
                  join rp in this.dataContext.DocumentPermissions on (int?)groups.GroupID equals rp.GroupID
                  where rp.SecuritySettingID == 2 && rp.SynergyPortalDocumentID == synergyPortalDocumentID
                  select new GroupModel
                  {
                      // Sets the same members in the same order as the first group projection, as
                      // the Union requires.
                      GroupID = groups.GroupID,
                      GroupName = groups.GroupName,
                      CreatedUser = groups.CreatedUser,
                      UpdatedUser = groups.UpdatedUser,
                      CreatedAt = groups.CreatedAt,
                      UpdatedAt = groups.UpdatedAt
                  }).OrderBy(g => g.GroupName).ToList();

                return assignedGroupList;
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetGroupAssignToSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Assign To Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Get Group Not Assign To Synergy Portal Document
        /// <summary>
        /// Description:To Get Group Not Assign To Synergy Portal Document
        /// </summary>
        /// <param name="synergyPortalDocumentID"></param>
        public IList<GroupModel> GetGroupNotAssignToSynergyPortalDocument(int synergyPortalDocumentID)
        {
            try
            {
                List<int?> documentPermissions = dataContext.DocumentPermissions.Where(documentPermission => documentPermission.SynergyPortalDocumentID == synergyPortalDocumentID)
                    .Select(documentPermission => documentPermission.GroupID).ToList();

                // Offers only groups flagged IsDimensionsGroup that are absent from the permission
                // list. This projection also fills IsDimensionsGroup, which the assigned-group
                // projection leaves at its default.
                return dataContext.Groups.Where(groups => !documentPermissions.Contains(groups.GroupID) && groups.IsDimensionsGroup == true).Select(groups => new GroupModel()
                {
                    GroupID = groups.GroupID,
                    GroupName = groups.GroupName,
                    CreatedUser = groups.CreatedUser,
                    UpdatedUser = groups.UpdatedUser,
                    CreatedAt = groups.CreatedAt,
                    UpdatedAt = groups.UpdatedAt,
                    IsDimensionsGroup = groups.IsDimensionsGroup
                }).OrderBy(g => g.GroupName).ToList();
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetGroupNotAssignToSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Group Not Assign To Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Get Role Assign To Synergy Portal Document
        /// <summary>
        /// Description:To Get Role Assign to Synergy Portal Document
        /// </summary>
        /// <param name="synergyPortalDocumentID"></param>
        public IList<RoleModel> GetRoleAssignToSynergyPortalDocument(int synergyPortalDocumentID)
        {
            try
            {
                // Uses the same pattern for roles: collect RoleID values from the document's
                // permission rows, then match Roles against them.
                List<int?> documentPermissions = dataContext.DocumentPermissions.Where(documentPermission => documentPermission.SynergyPortalDocumentID == synergyPortalDocumentID)
                    .Select(documentPermission => documentPermission.RoleID).ToList();
                // Returns roles referenced by any permission row plus, through Union, roles joined
                // via rows with SecuritySettingID 2, sorted by RoleName. IsDimensionsRole is
                // neither filled nor filtered here.
                return dataContext.Roles.Where(role => documentPermissions.Contains(role.RoleID)).Select(role => new RoleModel()
                {

                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt
                }).Union(
                  from role in this.dataContext.Roles
                  join rp in this.dataContext.DocumentPermissions on (int?)role.RoleID equals rp.RoleID
                  where rp.SecuritySettingID == 2 && rp.SynergyPortalDocumentID == synergyPortalDocumentID
                  select new RoleModel
                  {
                      // Sets the same members in the same order as the first role projection, as
                      // the Union requires.
                      RoleID = role.RoleID,
                      RoleName = role.RoleName,
                      CreatedUser = role.CreatedUser,
                      UpdatedUser = role.UpdatedUser,
                      CreatedAt = role.CreatedAt,
                      UpdatedAt = role.UpdatedAt
                  }
            ).OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetRoleAssignToSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Assign To Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Get Role Not Assign To Synergy Portal Document
        /// <summary>
        /// Description:To Get Role Not Assign To Synergy Portal Document
        /// </summary>
        /// <param name="synergyPortalDocumentID"></param>
        public IList<RoleModel> GetRoleNotAssignToSynergyPortalDocument(int synergyPortalDocumentID)
        {
            try
            {
                List<int?> documentPermissions = dataContext.DocumentPermissions.Where(documentPermission => documentPermission.SynergyPortalDocumentID == synergyPortalDocumentID)
                    .Select(documentPermission => documentPermission.RoleID).ToList();

                // Offers roles flagged IsDimensionsRole that no permission row of this document
                // names, sorted by RoleName.
                return dataContext.Roles.Where(role => !documentPermissions.Contains(role.RoleID) && role.IsDimensionsRole == true).Select(role => new RoleModel()
                {
                    RoleID = role.RoleID,
                    RoleName = role.RoleName,
                    CreatedUser = role.CreatedUser,
                    UpdatedUser = role.UpdatedUser,
                    CreatedAt = role.CreatedAt,
                    UpdatedAt = role.UpdatedAt,
                    IsDimensionsRole = role.IsDimensionsRole
                }).OrderBy(r => r.RoleName).ToList();
            }
            catch (Exception ex)
            {
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "SynergyPortalDocumentRepository/GetRoleNotAssignToSynergyPortalDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Role Not Assign To Synergy Portal Document");
                throw ex;
            }
        }
        #endregion

        #region Update Synergy Portal Document Attachment
        /// <summary>
        /// Description: To Update Synergy Portal Document Attachment
        /// </summary>
        /// <param name="FileId"></param>
        /// <param name="exportFilePath"></param>
        public bool UpdateSynergyPortalDocumentAttachement(int FileId, string exportFilePath)
        {
            try
            {
                // Loads the document to update. An ID with no row leaves objDoc null, and the next
                // line then throws into the general catch, which rethrows without logging.
                var objDoc = dataContext.SynergyPortalDocuments.Where(q => q.SynergyPortalDocumentID == FileId).FirstOrDefault();
                objDoc.SynergyPortalDocumentID = FileId;
                // Replaces DocumentPath with a fixed player address prefix followed by
                // exportFilePath, so the caller passes only the trailing part of the address and
                // the previous path is discarded.
                objDoc.DocumentPath = "https://player.vimeo.com/video/" + exportFilePath;
                this.Update(objDoc);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // Validation errors are formatted and logged as in the update path and reported to
                // the caller as false.
                var errorMessages = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errorHandling = new ErrorLogHandling();
                errorHandling.SaveError("", "System", "IssueAttachmentRepository/UpdateSynergyPortalDocumentAttachement", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
