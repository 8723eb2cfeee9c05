/*
 * Reads and writes document type records through the Entity Framework context and helpers
 * inherited from BaseRepository, and maps each entity to a DocumentTypeModel. The list of
 * non-deleted types is cached under the key "GetAllDocumentType". The add, update and delete paths
 * remove that key after a successful write, so the next GetAllDocumentType call rebuilds the list
 * from the database. Deletion is soft: the row is flagged IsDeleted and made inactive rather than
 * removed. Failures are logged through ErrorLogHandling and then rethrown, except validation
 * errors in UpdateDocumentType, which return false.
 */
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Database access goes through the inherited dataContext and the AddNew, Update, GetBy and
    /// GetifAny helpers, and each method wraps its work in its own try/catch that logs before
    /// rethrowing.
    /// </summary>
    public class DocumentTypeRepository : BaseRepository<DocumentType, CalvoVioDBContext>, IDocumentTypeRepository
    {
        #region Private Fields

        /// <summary>
        /// Cache Provider
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        #endregion

        #region Public Methods

        /// <summary>
        /// Get Document Type By Document Type ID
        /// </summary>
        /// <param name="documentTypeId">documentTypeId Id</param>
        /// <returns>DocumentTypeModel</returns>
        public DocumentTypeModel GetDocumentTypeByDocumentTypeID(int documentTypeId)
        {
            DocumentTypeModel documentTypeModel;
            try
            {

                // No IsDeleted filter is applied, so a soft-deleted type is still returned by id;
                // when no row matches, FirstOrDefault yields null and the method returns null.
                var documentTypeResult = dataContext.DocumentTypes.Where(documentType => documentType.DocumentTypeID == documentTypeId)
                 .Select(documentType => new DocumentTypeModel
                 {
                     DocumentTypeID = documentType.DocumentTypeID,
                     DocumentTypeName = documentType.DocumentTypeName,
                     IsActive = documentType.IsActive,
                     CreatedUser = documentType.CreatedUser,
                     UpdatedUser = documentType.UpdatedUser,
                     CreatedAt = documentType.CreatedAt,
                     UpdatedAt = documentType.UpdatedAt
                 })
                 .FirstOrDefault();

                documentTypeModel = documentTypeResult;


            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                // The empty first argument and the "System" user are fixed for every log entry in
                // this class; only the method path and message text change.
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/GetDocumentTypeByDocumentTypeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Document Type By Document Type ID");
                throw ex;
            }
            return documentTypeModel;

        }

        /// <summary>
        /// Get All Document Type

        /// </summary>
        /// <returns>IList DocumentTypeModel</returns>
        public IList<DocumentTypeModel> GetAllDocumentType()
        {
            try
            {


                List<DocumentTypeModel> objDocumentModelInfo = new List<DocumentTypeModel>();

                // The same string serves as the cache key and as the name looked up in the
                // DisableCacheByKey setting, so renaming it changes both behaviours.
                string strKey = "";
                strKey = "GetAllDocumentType";

                bool disableCache = CommanMethods.IsDisableCache();
                string listKeyToDisableCache = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // The cache is read even when caching is disabled, so an entry stored earlier is
                // still served until it expires or a write removes it.
                if (cacheProvider.IsSet(strKey))
                {
                    objDocumentModelInfo = (List<DocumentTypeModel>)cacheProvider.Get(strKey);
                }
                else
                {
                    // Inactive but non-deleted types are included; the list is sorted by
                    // DocumentTypeName before it is materialised.
                    var documentTypes = dataContext.DocumentTypes.Where(documentType => documentType.IsDeleted == false)
                    .Select(documentType => new DocumentTypeModel
                    {
                        DocumentTypeID = documentType.DocumentTypeID,
                        DocumentTypeName = documentType.DocumentTypeName,
                        IsActive = documentType.IsActive,
                        CreatedUser = documentType.CreatedUser,
                        UpdatedUser = documentType.UpdatedUser,
                        CreatedAt = documentType.CreatedAt,
                        UpdatedAt = documentType.UpdatedAt
                    })
                     .OrderBy(dg => dg.DocumentTypeName)
                     .ToList();

                    objDocumentModelInfo = documentTypes;

                    // Both checks must pass to store the result. The setting is matched by
                    // case-insensitive substring: a value such as "GetAllDocumentType,Other"
                    // contains "getalldocumenttype", so the list is not cached and the next call
                    // queries again.
                    if (!disableCache && !listKeyToDisableCache.ToLower().Contains(strKey.ToLower()))
                    {
                        // The third argument, 1440, is the lifetime value handed to CacheProvider
                        // for this entry.
                        cacheProvider.Set(strKey, objDocumentModelInfo, 1440);

                    }
                }


                return objDocumentModelInfo;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/GetAllDocumentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Document Type");
                throw ex;
            }

        }


        /// <summary>
        /// Add New Document Type
        /// </summary>
        /// <param name="documentTypeModel">documentTypeModel Type</param>
        /// <returns>int</returns>
        public int AddNewDocumentType(DocumentTypeModel documentTypeModel)
        {


            try
            {
                DocumentType objDocumentTypeModel = new DocumentType();

                // The caller's DocumentTypeID is copied onto the new entity, and the id returned
                // below is whatever the entity holds after AddNew.
                objDocumentTypeModel.DocumentTypeID = documentTypeModel.DocumentTypeID;
                objDocumentTypeModel.DocumentTypeName = documentTypeModel.DocumentTypeName;
                objDocumentTypeModel.IsActive = documentTypeModel.IsActive;
                objDocumentTypeModel.CreatedUser = documentTypeModel.CreatedUser;
                objDocumentTypeModel.UpdatedUser = documentTypeModel.UpdatedUser;
                // New rows always start not deleted, and CreatedAt is stamped from the server
                // clock instead of the model. UpdatedAt is left unset here.
                objDocumentTypeModel.IsDeleted = false;
                objDocumentTypeModel.CreatedAt = DateTime.Now;
                AddNew(objDocumentTypeModel);

                // Dropping the cached list makes the new type appear on the next
                // GetAllDocumentType call; this runs only if AddNew did not throw.
                cacheProvider.Remove("GetAllDocumentType");

                return objDocumentTypeModel.DocumentTypeID;
            }
            catch (DbEntityValidationException dbEx)
            {
                string innerExceptionMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {

                    // Each entity's header opens the detail text, and every property error is
                    // appended on its own line. For example, this yields 'Entity of type
                    // "DocumentType" in state "Added" has the following validation errors:'
                    // followed by '- Property: "DocumentTypeName", Error: "..."'.
                    innerExceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                 validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {

                        innerExceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                   validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/AddNewDocumentType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), innerExceptionMessage);
                // After logging the property-level detail, the exception still reaches the caller,
                // so a failed insert never returns an id.
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/AddNewDocumentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add New Document Type");
                throw ex;
            }


        }

        /// <summary>
        /// Update Document Type
        /// </summary>
        /// <param name="documentTypeModel">documentTypeModel</param>
        /// <returns>bool</returns>
        public bool UpdateDocumentType(DocumentTypeModel documentTypeModel)
        {
            try
            {
                // The entity is loaded through the context so that Update works on a tracked
                // instance. The lookup has no IsDeleted filter, so a soft-deleted row can be
                // found.
                DocumentType objDocumentTypeModel = dataContext.DocumentTypes.FirstOrDefault(docTypeobj => docTypeobj.DocumentTypeID == documentTypeModel.DocumentTypeID);

                if (objDocumentTypeModel != null)
                {
                    objDocumentTypeModel.DocumentTypeID = documentTypeModel.DocumentTypeID;
                    objDocumentTypeModel.DocumentTypeName = documentTypeModel.DocumentTypeName;
                    objDocumentTypeModel.IsActive = documentTypeModel.IsActive;
                    objDocumentTypeModel.CreatedUser = documentTypeModel.CreatedUser;
                    objDocumentTypeModel.UpdatedUser = documentTypeModel.UpdatedUser;
                    // Saving a row always clears IsDeleted, so updating a soft-deleted type brings
                    // it back.
                    objDocumentTypeModel.IsDeleted = false;
                    // CreatedAt comes from the model, so the caller must send the original
                    // creation time or it is overwritten with whatever the model carries.
                    objDocumentTypeModel.CreatedAt = documentTypeModel.CreatedAt;
                    objDocumentTypeModel.UpdatedAt = DateTime.Now;
                    Update(objDocumentTypeModel);

                    cacheProvider.Remove("GetAllDocumentType");
                    return true;
                }
                // False here means no row had that id; the caller receives the same value for a
                // validation failure below.
                return false;
            }
            catch (DbEntityValidationException dbEx)
            {
                string innerExceptionMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {

                    innerExceptionMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                 validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {

                        innerExceptionMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                   validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/UpdateDocumentType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), innerExceptionMessage);
                // Unlike the other paths, validation errors are swallowed after logging and
                // reported only as false.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/UpdateDocumentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Document Type");
                throw ex;
            }
        }


        /// <summary>
        /// Delete Document Type
        /// </summary>
        /// <param name="documentTypeId">documentTypeId Id</param>
        /// <returns>bool</returns>
        public bool DeleteDocumentType(int documentTypeId)
        {
            try
            {
                // GetBy finds the row by id whether or not it is already deleted, so deleting
                // twice simply writes the same flags again.
                DocumentType objDocumentTypeModel = GetBy(wf => wf.DocumentTypeID == documentTypeId);
                if (objDocumentTypeModel != null)
                {
                    objDocumentTypeModel.IsDeleted = true;
                    // Clearing IsActive along with IsDeleted keeps a deleted type from counting as
                    // active anywhere IsActive is checked.
                    objDocumentTypeModel.IsActive = false;
                    Update(objDocumentTypeModel);

                    cacheProvider.Remove("GetAllDocumentType");
                    // A second key, "GetAllActiveDocumentType", is also cleared; no method in this
                    // class stores that key.
                    cacheProvider.Remove("GetAllActiveDocumentType");
                }
                // True is returned even when no row matched the id, so callers cannot tell a
                // missing id from a successful delete.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/DeleteDocumentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document Type");
                throw ex;
            }


        }

        /// <summary>
        /// Is Document Type Exists Or Not 
        /// </summary>
        /// <param name="documentTypeId">documentTypeId Id</param>
        /// <param name="documentTypeName">documentTypeName</param>
        /// <returns>bool</returns>
        public bool IsDocumentTypeExists(int documentTypeId, string documentTypeName)
        {
            try
            {
                // The query returns true when a different row already uses the same name.
                // Excluding the caller's own id lets an edit keep its current name. For a new
                // record, pass an id that no row uses. Soft-deleted rows are not filtered out, so
                // a deleted type's name still counts as taken.
                return GetifAny(f => f.DocumentTypeID != documentTypeId && f.DocumentTypeName == documentTypeName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "DocumentTypeRepository/IsDocumentTypeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Document Type Exists Or Not");
                throw ex;
            }
        }

        #endregion
    }
}
