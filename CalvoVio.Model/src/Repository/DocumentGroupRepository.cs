/*
 * Reads and writes document groups, turning `DocumentGroups` rows into `DocumentGroupModel` DTOs
 * and passing entity changes to the base-class `AddNew` and `Update`. Two list reads are cached
 * under the keys "GetAllDocumentGroup" and "GetAllActiveDocumentGroup". Add, update and delete
 * remove both keys once the change has gone through, so the next list read queries the database
 * again. Deletion is soft: it sets `IsDeleted` and clears `IsActive`. Failures are logged through
 * `ErrorLogHandling` and rethrown, except validation failures on update, which return false.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using System;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using System.Collections.Generic;



namespace CalvoVio.Model.Repository
{
    public class DocumentGroupRepository : BaseRepository<DocumentGroup, CalvoVio.DAL.CalvoVioDBContext>, IDocumentGroupRepository
    {
        /// <summary>
        /// Each repository instance creates its own `CacheProvider`. The two list methods read and
        /// fill it, and every write method removes the list keys from it.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// Get Document Group By Document GroupID
        /// </summary>
        /// <returns></returns>
        public Model.DTO.DocumentGroupModel GetDocumentGroupByDocumentGroupID(int documentGroupId)
        {
            CalvoVio.Model.DTO.DocumentGroupModel documentGroupModel;
            try
            {
                // The DTO projection runs inside the query. There is no `IsDeleted` filter, so a
                // soft-deleted group is still returned, and `FirstOrDefault` gives null when no
                // row has the ID.
                documentGroupModel = dataContext.DocumentGroups.Where(documentgroup => documentgroup.DocumentGroupID == documentGroupId)
                  .Select(documentgroup => new CalvoVio.Model.DTO.DocumentGroupModel
                  {
                      DocumentGroupID = documentgroup.DocumentGroupID,
                      DocumentGroupName = documentgroup.DocumentGroupName,
                      IsActive = documentgroup.IsActive,
                      CreatedUser = documentgroup.CreatedUser,
                      UpdatedUser = documentgroup.UpdatedUser,
                      CreatedAt = documentgroup.CreatedAt,
                      UpdatedAt = documentgroup.UpdatedAt
                  }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "DocumentGroupRepository/GetDocumentGroupByDocumentGroupID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Document Group By Document Group ID");
                // The error is logged first and then rethrown to the caller, so a failed lookup
                // never returns null by mistake.
                throw ex;
            }

            return documentGroupModel;
        }

        /// <summary>
        ///  Get All Document Group
        /// </summary>
        /// <returns></returns>
        public IList<Model.DTO.DocumentGroupModel> GetAllDocumentGroup()
        {

            var list = new List<DTO.DocumentGroupModel>();
            var key = "";

            key = "GetAllDocumentGroup";

            // Both cache settings are read before the cache check, but they only decide whether a
            // fresh result is stored. An entry already in the cache is returned either way.
            var isCacheDisabled = CommanMethods.IsDisableCache();
            var appKeys = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
            // A cache hit returns before the try block, so nothing on this path is logged. The
            // `as` cast gives null if the cached object is not a `List<DocumentGroupModel>`.
            if (cacheProvider.IsSet(key))
            {
                list = cacheProvider.Get(key) as List<DTO.DocumentGroupModel>;
                return list;
            }

            try
            {
                // This lists every group not soft-deleted, inactive ones included, ordered by
                // name.
                list = dataContext.DocumentGroups
                      .Where(documentgroup => documentgroup.IsDeleted == false)
                  .Select(documentgroup => new CalvoVio.Model.DTO.DocumentGroupModel
                  {
                      DocumentGroupID = documentgroup.DocumentGroupID,
                      DocumentGroupName = documentgroup.DocumentGroupName,
                      IsActive = documentgroup.IsActive,
                      CreatedUser = documentgroup.CreatedUser,
                      UpdatedUser = documentgroup.UpdatedUser,
                      CreatedAt = documentgroup.CreatedAt,
                      UpdatedAt = documentgroup.UpdatedAt
                  }).OrderBy(dg => dg.DocumentGroupName).ToList();

                // The key is matched case-insensitively as a substring of the `DisableCacheByKey`
                // setting. For example, a setting of "GetAllActiveDocumentGroup" does not contain
                // "getalldocumentgroup", so this list is still cached, while a setting of
                // "GetAllDocumentGroups" does contain it and turns caching off for this list.
                if (!isCacheDisabled && !appKeys.ToLower().Contains(key.ToLower()))
                {
                    cacheProvider.Set(key, list, 1440);
                }


            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "DocumentGroupRepository/GetAllDocumentGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Document Group");
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Save Document Group
        /// </summary>
        /// <param name="documentGroupModel"></param>
        /// <returns></returns>
        public int AddNewDocumentGroup(CalvoVio.Model.DTO.DocumentGroupModel documentGroupModel)
        {
            try
            {
                // The entity is built from the model. `IsDeleted` is forced to false and
                // `CreatedAt` is set to local time, while `UpdatedAt` stays unset on a new group.
                DocumentGroup document = new DocumentGroup();
                document.DocumentGroupID = documentGroupModel.DocumentGroupID;
                document.DocumentGroupName = documentGroupModel.DocumentGroupName;
                document.IsActive = documentGroupModel.IsActive;
                document.CreatedUser = documentGroupModel.CreatedUser;
                document.UpdatedUser = documentGroupModel.UpdatedUser;
                document.IsDeleted = false;
                document.CreatedAt = DateTime.Now;


                this.AddNew(document);
                // The cache keys are cleared only after `AddNew` returns. If `AddNew` throws, both
                // cached lists are left as they were.
                cacheProvider.Remove("GetAllDocumentGroup");
                cacheProvider.Remove("GetAllActiveDocumentGroup");
                // The ID returned is the one the entity holds after `AddNew`, not necessarily the
                // one the caller passed in.
                return document.DocumentGroupID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The text built here becomes the extra detail of the error log. Each entity
                // contributes a header line, and each failed property adds a line of the form -
                // Property: "DocumentGroupName", Error: "message".
                string errors = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errors = errors + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                validationError.PropertyName, validationError.ErrorMessage);

                    }
                }
                //Save error
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "DocumentGroupRepository/AddNewDocumentGroup", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errors);
                throw dbEx;
            }
            catch (Exception er)
            {
                // Exceptions other than validation errors are rethrown without being logged here.
                throw er;
            }
        }

        /// <summary>
        /// Update Document Group
        /// </summary>
        /// <param name="documentGroupModel"></param>
        /// <returns></returns>
        public bool UpdateDocumentGroup(CalvoVio.Model.DTO.DocumentGroupModel documentGroupModel)
        {
            try
            {
                // The row is looked up by ID alone. Because `IsDeleted` is then set to false,
                // updating a soft-deleted group brings it back.
                DocumentGroup documentGroupObj = dataContext.DocumentGroups.FirstOrDefault(docgroupobj => docgroupobj.DocumentGroupID == documentGroupModel.DocumentGroupID);
                if (documentGroupObj != null)
                {
                    documentGroupObj.DocumentGroupID = documentGroupModel.DocumentGroupID;
                    documentGroupObj.DocumentGroupName = documentGroupModel.DocumentGroupName;
                    documentGroupObj.IsActive = documentGroupModel.IsActive;
                    documentGroupObj.CreatedUser = documentGroupModel.CreatedUser;
                    documentGroupObj.UpdatedUser = documentGroupModel.UpdatedUser;
                    documentGroupObj.IsDeleted = false;
                    // `CreatedAt` and `CreatedUser` come from the model, so the caller must send
                    // back the original values or they are overwritten. Only `UpdatedAt` is
                    // stamped here.
                    documentGroupObj.CreatedAt = documentGroupModel.CreatedAt;
                    documentGroupObj.UpdatedAt = DateTime.Now;



                    this.Update(documentGroupObj);
                    cacheProvider.Remove("GetAllDocumentGroup");
                    cacheProvider.Remove("GetAllActiveDocumentGroup");
                    return true;
                }
                // No group has this ID, so nothing is changed and the cache is left alone.
                return false;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string errors = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errors = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errors = errors + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                validationError.PropertyName, validationError.ErrorMessage);

                    }
                }
                //Save error
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "DocumentGroupRepository/UpdateDocumentGroup", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errors);
                // Unlike `AddNewDocumentGroup`, validation failures here are logged and reported
                // as false rather than thrown.
                return false;
            }
            catch (Exception er)
            {
                throw er;
            }
        }


        /// <summary>
        /// Delete Document Group
        /// </summary>
        /// <param name="documentGroupId"></param>
        /// <returns></returns>

        public bool DeleteDocumentGroup(int documentGroupId)
        {
            try
            {

                // `GetBy` is the base-class lookup. A null result skips the update, and the method
                // still returns true.
                var documentGroupDetails = GetBy(wf => wf.DocumentGroupID == documentGroupId);
                if (documentGroupDetails != null)
                {
                    // This is a soft delete: the row stays in the table. Clearing `IsActive` as
                    // well is what keeps the group out of `GetAllActiveDocumentGroup`, which
                    // filters only on `IsActive`.
                    documentGroupDetails.IsDeleted = true;
                    documentGroupDetails.IsActive = false;

                    this.Update(documentGroupDetails);
                    cacheProvider.Remove("GetAllDocumentGroup");
                    cacheProvider.Remove("GetAllActiveDocumentGroup");

                }
                // The result is true whether or not a matching group existed. Failures surface as
                // exceptions rather than as false.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "DocumentGroupRepository/DeleteDocumentGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document Group");
                throw ex;
            }
        }


        /// <summary>
        ///  Get All Active Document Group
        /// </summary>
        /// <returns></returns>
        public IList<Model.DTO.DocumentGroupModel> GetAllActiveDocumentGroup()
        {

            var list = new List<DTO.DocumentGroupModel>();
            var key = "";

            key = "GetAllActiveDocumentGroup";

            var isCacheDisabled = CommanMethods.IsDisableCache();
            var appKeys = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
            if (cacheProvider.IsSet(key))
            {
                list = cacheProvider.Get(key) as List<DTO.DocumentGroupModel>;
                return list;
            }

            try
            {
                // Only `IsActive` is tested here, not `IsDeleted`. Deleted groups drop out because
                // `DeleteDocumentGroup` also clears `IsActive`.
                list = dataContext.DocumentGroups.Where(documentgroup => documentgroup.IsActive == true)
                  .Select(documentgroup => new CalvoVio.Model.DTO.DocumentGroupModel
                  {
                      DocumentGroupID = documentgroup.DocumentGroupID,
                      DocumentGroupName = documentgroup.DocumentGroupName,
                      IsActive = documentgroup.IsActive,
                      CreatedUser = documentgroup.CreatedUser,
                      UpdatedUser = documentgroup.UpdatedUser,
                      CreatedAt = documentgroup.CreatedAt,
                      UpdatedAt = documentgroup.UpdatedAt
                  }).OrderBy(dg => dg.DocumentGroupName).ToList();

                // The same substring check against `DisableCacheByKey` is applied, this time using
                // this method's own key.
                if (!isCacheDisabled && !appKeys.ToLower().Contains(key.ToLower()))
                {
                    cacheProvider.Set(key, list, 1440);
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "DocumentGroupRepository/GetAllActiveDocumentGroup", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active  Document Group");
                throw ex;
            }

            return list;
        }

        /// <summary>
        /// Check If Document Group Exists
        /// </summary>
        /// <param name="documentGroupId"></param>
        /// <param name="documentGroupName"></param>
        /// <returns></returns>
        public bool IsDocumentGroupExists(int documentGroupId, string documentGroupName)
        {

            try
            {
                // The group's own ID is excluded, so saving a group under its current name is not
                // treated as a duplicate. For example, if group 5 is named "Invoices", (5,
                // "Invoices") gives false, while (0, "Invoices") gives true when no row has ID 0.
                // Soft-deleted rows still count as matches.
                return this.GetifAny(f => f.DocumentGroupID != documentGroupId && f.DocumentGroupName == documentGroupName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling err = new ErrorLogHandling();
                err.SaveError("", "System", "DocumentGroupRepository/IsDocumentGroupExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Is Document Group Exists Or Not");
                throw ex;
            }

        }

    }
}
