/*
 * Reads and writes document records through the inherited data context, returning DocumentModel
 * and DocumentTypeModel objects. The two list reads run the stored procedure
 * dbo.GetAllDocumentDetails and keep their results in a CacheProvider under "GetAllDocument" and
 * "GetDocumentBySecurityKeyID_<id>". Add, update and delete remove those keys after writing, so
 * the next list read reloads from the database. Most failures are logged through
 * ErrorLogHandling.SaveError and rethrown. UpdateDocument instead returns false on a validation
 * error, and other failures in add and update are rethrown without logging.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
  
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// dataContext, AddNew, Update, Delete and GetBy used below are not declared in this class and
    /// come from BaseRepository.
    /// </summary>
    public class DocumentRepository : BaseRepository<Document, DAL.CalvoVioDBContext>, IDocumentRepository
    {
        /// <summary>
        /// Every cache read, store and removal in this class goes through this one instance, which
        /// is created per repository object.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Method to get a Document by Document id
        /// </summary> 
        /// <param name="documentId">int type input to search records</param>
        /// <returns>DocumentModel</returns>
        public DocumentModel GetDocumentByDocumentID(int documentId)
        {
            try
            {
                // This projection fills only the columns of the Documents table, so
                // SecurityKeyName and DocumentTypeName stay unset here, unlike in the two list
                // methods.
                var selectQuery = dataContext.Documents.Where(doc => doc.DocumentID == documentId).Select(doc =>
    new DocumentModel()
    {
        DocumentGroupID = doc.DocumentGroupID,
        DocumentName = doc.DocumentName,
        DocumentID = doc.DocumentID,
        DocumentPath = doc.DocumentPath,
        SecurityKeyID = doc.SecurityKeyID,
        IsActive = doc.IsActive,
        CreatedUser = doc.CreatedUser,
        UpdatedUser = doc.UpdatedUser,
        CreatedAt = doc.CreatedAt,
        UpdatedAt = doc.UpdatedAt,
        FileName = doc.FileName,
        DocumentTypeID = doc.DocumentTypeID
    });
                // FirstOrDefault gives null when no row has this ID, and the null is returned to
                // the caller as is.
                DocumentModel document = selectQuery.FirstOrDefault();
                return document;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                // The error is recorded with the stack trace, the message and a fixed description,
                // then rethrown so the caller still sees the failure.
                objError.SaveError("", "System", "DocumentRepository/GetDocumentByDocumentID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Document By Document ID");
                throw ex;
            }
        }
        /// <summary>
        /// Method to the Get Complete Document list
        /// </summary> 
        /// <returns>Collection of the Document </returns>
        public IList<DocumentModel> GetAllDocument()
        {
            try
            {
                List<DocumentModel> documents = new List<DocumentModel>();
                string _CacheKey = "";
                _CacheKey = "GetAllDocument";
                // Both switches only decide whether a freshly loaded list is stored; a list
                // already in the cache is returned whatever they say.
                var IsDisableCache = CommanMethods.IsDisableCache();
                // If this setting is absent, Get returns null and the ToLower call below throws
                // whenever global caching is on; that exception is logged and rethrown by the
                // catch.
                string _DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(_CacheKey))
                {
                    documents = (List<DocumentModel>)cacheProvider.Get(_CacheKey);
                    return documents;
                }
                else
                {
                    // SqlQuery on a stored procedure is not composable, so the projection and the
                    // sort by DocumentName run in memory over every row the procedure returns.
                    documents = dataContext.DocumentWithOtherDatas.SqlQuery("dbo.GetAllDocumentDetails").Select(doc => new DocumentModel()
                    {
                        DocumentGroupID = doc.DocumentGroupID,
                        DocumentName = doc.DocumentName,
                        DocumentID = doc.DocumentID,
                        DocumentPath = doc.DocumentPath,
                        SecurityKeyID = doc.SecurityKeyID,
                        SecurityKeyName = doc.SecurityKeyName,
                        IsActive = doc.IsActive,
                        CreatedUser = doc.CreatedUser,
                        UpdatedUser = doc.UpdatedUser,
                        CreatedAt = doc.CreatedAt,
                        UpdatedAt = doc.UpdatedAt,
                        FileName = doc.FileName,
                        DocumentTypeID = doc.DocumentTypeID,
                        DocumentTypeName = doc.DocumentTypeName
                    }).OrderBy(d => d.DocumentName).ToList();

                    // The setting is matched by case-insensitive substring. For example,
                    // "GetAllDocument,Other" turns off caching for this list, and so would any
                    // value containing "getalldocument", such as "GetAllDocumentType". 1440 is
                    // passed as the entry duration.
                    if (!IsDisableCache && !_DisableCacheByKey.ToLower().Contains(_CacheKey.ToLower()))
                    {
                        cacheProvider.Set(_CacheKey, documents, 1440);
                    }
                }

                return documents;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "DocumentRepository/GetAllDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Document");
                throw ex;
            }
        }

        /// <summary>
        /// Method to the add new Document
        /// </summary>
        /// <param name="documentModel">DocumentModel type input to modify records</param> 
        /// <returns>DocumentModel ID</returns>
        public int AddNewDocument(DocumentModel documentModel)
        {
            try
            {
                // The entity is built field by field: CreatedAt is stamped with local time,
                // UpdatedAt is left unset, and DocumentID is not copied, so the model's ID is
                // ignored.
                Document document = new Document();
                document.DocumentGroupID = documentModel.DocumentGroupID;
                document.DocumentName = documentModel.DocumentName;
                document.DocumentPath = documentModel.DocumentPath;
                document.SecurityKeyID = documentModel.SecurityKeyID;
                document.IsActive = documentModel.IsActive;
                document.CreatedUser = documentModel.CreatedUser;
                document.UpdatedUser = documentModel.UpdatedUser;
                document.CreatedAt = DateTime.Now;
                document.FileName = documentModel.FileName;
                document.DocumentTypeID = documentModel.DocumentTypeID;
                // The value returned at the end is whatever DocumentID the entity holds after
                // AddNew has run.
                AddNew(document);
                string _CacheKey = "";
                _CacheKey = "GetAllDocument";
                // The full list and the list for the new document's security key both gain a row,
                // so both cached copies are dropped.
                cacheProvider.Remove(_CacheKey);
                // The cast throws when SecurityKeyID is null. By then AddNew has already run, and
                // the plain catch below rethrows the exception without logging it.
                int _Securitykeyid = (int)document.SecurityKeyID;
                string _CacheKeyBySecurityKeyId = "GetDocumentBySecurityKeyID_" + _Securitykeyid.ToString();
                cacheProvider.Remove(_CacheKeyBySecurityKeyId);
                return document.DocumentID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // The text is restarted from the header for each failing entity in turn, so the
                // message passed to SaveError lists the property errors of the last entity only.
                string _ErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    _ErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        _ErrorMessage = _ErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "DocumentRepository/AddNewDocument", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), _ErrorMessage);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Method to the Update Document
        /// </summary> 
        /// <param name="documentModel">DocumentModel type input to modify records</param>
        /// <returns>success / fail
        ///   true  -  success
        ///   false -  fail
        /// </returns>
        public bool UpdateDocument(DocumentModel documentModel)
        {
            try
            {
                // The entity is loaded from the context and changed in place before being passed
                // to Update. An unknown ID gives false and touches neither the database nor the
                // cache.
                Document document = dataContext.Documents.FirstOrDefault(docobj => docobj.DocumentID == documentModel.DocumentID);
                if (document != null)
                {
                    document.DocumentGroupID = documentModel.DocumentGroupID;
                    document.DocumentName = documentModel.DocumentName;
                    document.DocumentPath = documentModel.DocumentPath;
                    // The old key is captured before it is overwritten, so the list for the key
                    // the document is leaving can also be cleared. For example, moving a document
                    // from key 3 to key 5 must remove both "_3" and "_5".
                    var _OldSecuritykeyid = document.SecurityKeyID;
                    document.SecurityKeyID = documentModel.SecurityKeyID;
                    document.IsActive = documentModel.IsActive;
                    // CreatedUser and CreatedAt are taken from the model as well, so the caller
                    // must send back the original values or they are replaced, for instance by a
                    // default DateTime.
                    document.CreatedUser = documentModel.CreatedUser;
                    document.CreatedAt = documentModel.CreatedAt;
                    document.UpdatedUser = documentModel.UpdatedUser;
                    // UpdatedAt is always stamped here with local time, ignoring the model's
                    // value.
                    document.UpdatedAt = DateTime.Now;
                    document.FileName = documentModel.FileName;
                    document.DocumentTypeID = documentModel.DocumentTypeID;
                    Update(document);
                    string _CacheKey = "";
                    _CacheKey = "GetAllDocument";
                    cacheProvider.Remove(_CacheKey);
                    // Clears the list for the previous key, then the list for the SecurityKeyID just
                    // written from the model. The cast to int throws when
                    // SecurityKeyID is null, and that happens after Update has already run.
                    cacheProvider.Remove("GetDocumentBySecurityKeyID_" + _OldSecuritykeyid);
                    int _Securitykeyid = (int)document.SecurityKeyID;
                    string _CacheKeyBySecurityKeyId = "GetDocumentBySecurityKeyID_" + _Securitykeyid.ToString();
                    cacheProvider.Remove(_CacheKeyBySecurityKeyId);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string _ErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    _ErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        _ErrorMessage = _ErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "DocumentRepository/UpdateDocument", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), _ErrorMessage);
                // A validation failure is logged and reported as false, the same result as a
                // missing document, rather than rethrown as AddNewDocument does.
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown without being logged.
                throw ex;
            }
        }
        /// <summary>
        /// Method to delete Document by Document id
        /// </summary>
        /// <param name="documentId">int type input to search records</param>
        /// <returns>success / fail
        ///   true  -  success
        ///   false -  fail
        /// </returns>
        public bool DeleteDocument(int documentId, int menuId)
        {
            try
            {
                // The record is looked up through the base class helper rather than directly on
                // dataContext as in UpdateDocument.
                Document document = GetBy(wf => wf.DocumentID == documentId);
                if (document != null)
                {
                    Delete(document);
                    string _CacheKey = "";
                    _CacheKey = "GetAllDocument";
                    cacheProvider.Remove(_CacheKey);
                    // The per-key cache entry is named from the menuId argument, not from the
                    // deleted document's SecurityKeyID. The caller must therefore pass the
                    // document's security key ID there, or a stale list for that key stays cached.
                    string _CacheKeyBySecurityKeyId = "GetDocumentBySecurityKeyID_" + menuId.ToString();
                    cacheProvider.Remove(_CacheKeyBySecurityKeyId);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "DocumentRepository/DeleteDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Document");
                throw ex;
            }
        }

        /// <summary>
        /// Method to get the Document list by Security Key id
        /// </summary> 
        /// <param name="securityKryId">int type input to search records</param> 
        /// <returns>Collection of the Document </returns>
        public IList<DocumentModel> GetDocumentBySecurityKeyID(int securityKryId)
        {
            try
            {
                List<DocumentModel> documents = new List<DocumentModel>();
                string _CacheKey = "";
                // The ID is appended to a fixed prefix, for example 7 gives
                // "GetDocumentBySecurityKeyID_7", which matches the key that the write methods
                // remove.
                _CacheKey = "GetDocumentBySecurityKeyID_" + securityKryId;
                var IsDisableCache = CommanMethods.IsDisableCache();
                string _DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(_CacheKey))
                {
                    documents = (List<DocumentModel>)cacheProvider.Get(_CacheKey);
                    return documents;
                }
                else
                {
                    // The whole procedure result is fetched on every cache miss, and the
                    // SecurityKeyID filter and the sort then run in memory. An ID with no
                    // documents yields an empty list, which is still cached.
                    documents = dataContext.DocumentWithOtherDatas.SqlQuery("dbo.GetAllDocumentDetails").Where(doc => doc.SecurityKeyID == securityKryId).Select(doc => new DocumentModel()
                    {
                        DocumentGroupID = doc.DocumentGroupID,
                        DocumentName = doc.DocumentName,
                        DocumentID = doc.DocumentID,
                        DocumentPath = doc.DocumentPath,
                        SecurityKeyID = doc.SecurityKeyID,
                        SecurityKeyName = doc.SecurityKeyName,
                        IsActive = doc.IsActive,
                        CreatedUser = doc.CreatedUser,
                        UpdatedUser = doc.UpdatedUser,
                        CreatedAt = doc.CreatedAt,
                        UpdatedAt = doc.UpdatedAt,
                        FileName = doc.FileName,
                        DocumentTypeID = doc.DocumentTypeID,
                        DocumentTypeName = doc.DocumentTypeName
                    }).OrderBy(doc => doc.DocumentName).ToList();

                    if (!IsDisableCache)
                    {
                        // Only the prefix is checked against the setting, so one entry disables
                        // every per-key list at once. For example, "GetDocumentBySecurityKeyID_7"
                        // splits into "GetDocumentBySecurityKeyID" and "7", and the test looks for
                        // "getdocumentbysecuritykeyid_".
                        string[] _CatcheObject = _CacheKey.Split('_');
                        string _CacheObjName = _CatcheObject[0].ToString() + "_";
                        if (!_DisableCacheByKey.ToLower().Contains(_CacheObjName.ToLower()))
                        {
                            cacheProvider.Set(_CacheKey, documents, 1440);
                        }
                    }
                }
                return documents;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "DocumentRepository/GetDocumentBySecurityKeyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Document By Security Key ID");
                throw ex;
            }
        }

        /// <summary>
        /// Method to the Get Complete Document Type list 
        /// </summary> 
        /// <returns>Collection of the Document Type</returns>
        public IList<DocumentTypeModel> GetAllDocumentType()
        {
            try
            {
                List<DocumentTypeModel> documentTypes = new List<DocumentTypeModel>();
                // Document types are never cached, so every call queries the DocumentTypes table.
                var selQuery = dataContext.DocumentTypes.Select(doc =>
                    new DocumentTypeModel()
                    {
                        DocumentTypeID = doc.DocumentTypeID,
                        DocumentTypeName = doc.DocumentTypeName
                    });
                // Here the sort is applied to the entity query before ToList, so the database does
                // the ordering rather than memory.
                documentTypes = selQuery.OrderBy(doc => doc.DocumentTypeName).ToList();
                return documentTypes;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "DocumentRepository/GetAllDocumentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Document Type");
                // Failures are logged with their own description and rethrown, the same as the
                // other read methods.
                throw ex;
            }
        }
    }
}
