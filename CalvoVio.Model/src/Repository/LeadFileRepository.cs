/*
 * Stores and reads the file records attached to leads, both for the application's own pages and
 * for web-service callers that send file contents as base64 text. Reads project LeadFile rows into
 * LeadFileModel objects, and the per-lead list is cached under GetAllFileByLeadId_ plus the lead
 * ID, a key that the add, upsert and delete methods remove after they write. Web-service requests
 * first resolve the target lead (by lead ID, external reference, external ID, object ID or
 * relation ID) and then all pass through AddLeadFileWebservice, which checks the fields, writes
 * the decoded bytes to disk and inserts the row. Expected input problems come back as response
 * objects with ErrorType "Custom"; exceptions are logged and then either rethrown or returned as
 * an ErrorType "System" response, depending on the method.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.IO;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Inherits dataContext and the AddNew, Update, Delete and GetBy calls used throughout; every
    /// query below goes through that one context, and every write goes through those inherited
    /// helpers.
    /// </summary>
    public class LeadFileRepository : BaseRepository<LeadFile, CalvoVioDBContext>, ILeadFileRepository
    {
        /// <summary>
        /// Cache used only for the per-lead file list; readers fill it under "GetAllFileByLeadId_"
        /// + leadId and each writer removes that same key so the next read goes back to the
        /// database.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Returns the single file record with this ID, or null when no row matches, because
        /// FirstOrDefault on an empty result yields the default for a reference type. The entity is
        /// not cached, so every call runs a query.
        /// </summary>
        public LeadFileModel GetFileByLeadFileID(int leadfileId)
        {
            try
            {
                // The projection to LeadFileModel runs inside the query, so only the listed
                // columns are selected and no tracked LeadFile entity is returned to the caller.
                var savedleadfile = dataContext.LeadFiles.Where(filedata => filedata.LeadFileID == leadfileId).Select(filedata => new LeadFileModel
                {
                    LeadFileID = filedata.LeadFileID,
                    LeadID = filedata.LeadID,
                    ExportFilePath = filedata.ExportFilePath,
                    FileType = filedata.FileType,
                    CreatedUser = filedata.CreatedUser,
                    UpdatedUser = filedata.UpdatedUser,
                    CreatedAt = filedata.CreatedAt,
                    UpdatedAt = filedata.UpdatedAt,
                    DocumentName = filedata.DocumentName,
                    ExternalReference = filedata.ExternalReference
                }).FirstOrDefault();
                return savedleadfile;
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                // The first argument is passed as an empty string and the user as "System" because
                // no caller context is available here; the stack trace and message are stored
                // before the exception goes on to the caller.
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/GetFileByLeadFileID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get File By Lead File ID");
                throw ex;
            }
        }

        /// <summary>
        /// Returns every file of one lead, newest first by CreatedAt, serving from the cache when
        /// an entry exists and otherwise querying and, unless caching is switched off, storing the
        /// result. A lead with no files yields an empty list, and that empty list is cached like
        /// any other.
        /// </summary>
        public IList<LeadFileModel> GetAllFileByLeadId(int leadId)
        {
            try
            {
                List<LeadFileModel> savedleadfiles = new List<LeadFileModel>();

                string cacheKey = "";
                // Example: lead 42 gives the key "GetAllFileByLeadId_42", the same text the
                // writers build when they remove the entry.
                cacheKey = "GetAllFileByLeadId_" + leadId;


                // Global switch read through CommanMethods; when true the freshly loaded list is
                // returned but never stored.
                bool IsDisableCache = CommanMethods.IsDisableCache();
                // Comma- or otherwise-separated list of key prefixes for which caching is turned
                // off one by one; it is matched later by case-insensitive substring search, not by
                // exact entry.
                var DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // The cache is checked before either disable setting is looked at, so an entry
                // stored earlier is still returned after caching has been turned off, until it is
                // removed by a writer or by the provider itself.
                if (cacheProvider.IsSet(cacheKey))
                {
                    // The cached object is cast back to List<LeadFileModel>; this works because
                    // the only value ever stored under this key is the list built below.
                    savedleadfiles = (List<LeadFileModel>)cacheProvider.Get(cacheKey);
                    return savedleadfiles;
                }

                else
                {
                    // Sorting on the projected CreatedAt still runs in the database, and ToList
                    // executes the query at this point so the cached value is a materialized list
                    // rather than a deferred query.
                    var savedlead = dataContext.LeadFiles.Where(filedata => filedata.LeadID == leadId).Select(filedata => new LeadFileModel
                    {
                        LeadFileID = filedata.LeadFileID,
                        LeadID = filedata.LeadID,
                        ExportFilePath = filedata.ExportFilePath,
                        FileType = filedata.FileType,
                        CreatedUser = filedata.CreatedUser,
                        UpdatedUser = filedata.UpdatedUser,
                        CreatedAt = filedata.CreatedAt,
                        UpdatedAt = filedata.UpdatedAt,
                        DocumentName = filedata.DocumentName,
                        ExternalReference = filedata.ExternalReference
                    }).OrderByDescending(filedata => filedata.CreatedAt).ToList();

                    savedleadfiles = savedlead;

                    // The list is stored only when neither the global switch nor the per-key
                    // setting disables caching.
                    if (!IsDisableCache)
                    {
                        // Splitting on '_' and keeping the first part recovers the method prefix.
                        // Example: "GetAllFileByLeadId_42" gives "GetAllFileByLeadId", then
                        // "GetAllFileByLeadId_" is searched for in the setting.
                        string[] cacheKeyArr = cacheKey.Split('_');
                        string DisableCacheKeyValue = cacheKeyArr[0].ToString() + "_";
                        // Both sides are lower-cased, so "getallfilebyleadid_" in the setting
                        // disables this cache just as the mixed-case form would.
                        if (!DisableCacheByKey.ToLower().Contains(DisableCacheKeyValue.ToLower()))
                        {
                            // The third argument 1440 is handed to CacheProvider as the lifetime
                            // of the entry.
                            cacheProvider.Set(cacheKey, savedleadfiles, 1440);
                        }
                    }
                }
                return savedleadfiles;
            }

            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/GetAllFileByLeadId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All File By Lead Id");
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one LeadFile built from the model and returns the LeadFileID the entity holds
        /// after AddNew. CreatedAt is always the server's current local time, and UpdatedAt is left
        /// unset.
        /// </summary>
        public int AddNewLeadFile(LeadFileModel leadfileModel)
        {
            try
            {
                var leadfile = new LeadFile();
                // The model's LeadFileID is copied in too, so the value returned at the end is
                // whatever AddNew leaves in this property.
                leadfile.LeadFileID = leadfileModel.LeadFileID;
                leadfile.LeadID = leadfileModel.LeadID;
                leadfile.ExportFilePath = leadfileModel.ExportFilePath;
                leadfile.FileType = leadfileModel.FileType;
                leadfile.CreatedUser = leadfileModel.CreatedUser;
                leadfile.UpdatedUser = leadfileModel.UpdatedUser;
                // Any CreatedAt on the model is ignored; the record is stamped with DateTime.Now
                // at insert time.
                leadfile.CreatedAt = DateTime.Now;
                leadfile.DocumentName = leadfileModel.DocumentName;
                leadfile.ExternalReference = leadfileModel.ExternalReference;
                AddNew(leadfile);
                var result = leadfile.LeadID;
                // The cache entry is removed only after AddNew returns, so a failed insert jumps
                // to the catch blocks and leaves the cached list as it was.
                cacheProvider.Remove("GetAllFileByLeadId_" + leadfile.LeadID);
                return leadfile.LeadFileID;
            }


            catch (DbEntityValidationException dbEx)
            {
                // Builds a readable text from Entity Framework validation failures for the error
                // log before rethrowing.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // The header is assigned rather than appended for each entity, so with several
                    // failing entities the logged text holds the last entity's header and its
                    // property errors.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        // Example output line: - Property: "DocumentName", Error: "..." under the
                        // header Entity of type "LeadFile" in state "Added" has the following
                        // validation errors:.
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/AddNewLeadFile", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are passed on without being logged
                // here.
                throw ex;
            }

        }
               
        /// <summary>
        /// Deletes the file record with this ID and returns true, or returns false without changes
        /// when GetBy finds nothing. Only the database row is removed; the file at ExportFilePath
        /// is not touched.
        /// </summary>
        public bool DeleteLeadFile(int leadfileId)
        {
            try
            {
                // GetBy loads the tracked entity, which is needed both for Delete and for reading
                // LeadID to build the cache key afterwards.
                var leadfileitem = GetBy(lf => lf.LeadFileID == leadfileId);
                if (leadfileitem != null)
                {
                    Delete(leadfileitem);
                    // LeadID is read from the entity already in memory, so the key can still be
                    // built after Delete.
                    cacheProvider.Remove("GetAllFileByLeadId_" + leadfileitem.LeadID);
                    return true;
                }
                return false;
                
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/DeleteLeadFile", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Lead File");
                throw ex;
            }
        }

        /// <summary>
        /// Upserts a batch of document records for leads, matching an existing row by LeadID plus
        /// full path, and returns true once every item has been handled; an empty list returns true
        /// with no changes. Each item is passed to AddNew or Update on its own, so an exception
        /// part-way through stops the loop after the earlier items have been written.
        /// </summary>
        public bool addLeadDcoument(IList<DocumentModel> documentModel)
        {
            try
            {
                foreach (var docfile in documentModel)
                {  
                            // The stored path is the plain concatenation of DocumentPath and
                            // FileName, so DocumentPath must already end with a separator.
                            // Example: "docs/" + "scan.pdf" gives "docs/scan.pdf", while "docs"
                            // would give "docsscan.pdf".
                            string epath=docfile.DocumentPath + docfile.FileName;
                            string extension = Path.GetExtension(epath);
                            // The display name takes the caller's DocumentName plus the extension
                            // of the actual file. Example: DocumentName "Contract" with FileName
                            // "scan.pdf" gives "Contract.pdf"; a file with no extension leaves the
                            // name as given.
                            string documentName = docfile.DocumentName + extension;
                            // Lookup key for the upsert is the pair LeadID and ExportFilePath, so
                            // the same file path under another lead creates a separate row.
                            var addleadDCfile = dataContext.LeadFiles.Where(i => i.LeadID == docfile.LeadID && i.ExportFilePath == epath).FirstOrDefault();
                            if (addleadDCfile == null)
                            {
                                var leadfile = new LeadFile();
                                leadfile.LeadID = docfile.LeadID;
                                leadfile.ExportFilePath = docfile.DocumentPath + docfile.FileName;
                                // Every record written by this method gets the fixed FileType
                                // "Document Type".
                                leadfile.FileType = "Document Type";
                                // The acting user comes from SessionHelper rather than from the
                                // document model, so this method relies on a logged-in session.
                                leadfile.CreatedUser = SessionHelper.UserID;
                                leadfile.CreatedAt = DateTime.Now;
                                leadfile.DocumentName = documentName;
                                leadfile.ExternalReference = null;
                                AddNew(leadfile);
                                var result = leadfile.LeadID;
                                cacheProvider.Remove("GetAllFileByLeadId_" + leadfile.LeadID);
                            }
                            else
                            {
                                // On update CreatedUser and CreatedAt are left as first stored;
                                // only the Updated fields record this change.
                                addleadDCfile.LeadID = docfile.LeadID;
                                addleadDCfile.ExportFilePath = docfile.DocumentPath + docfile.FileName;
                                addleadDCfile.FileType = "Document Type";
                                addleadDCfile.UpdatedUser = SessionHelper.UserID;
                                addleadDCfile.UpdatedAt = DateTime.Now;
                                addleadDCfile.DocumentName = documentName;
                                // Any ExternalReference stored earlier on the matched row is
                                // cleared to null by this update.
                                addleadDCfile.ExternalReference = null;
                                Update(addleadDCfile);
                                var result = addleadDCfile.LeadID;
                                cacheProvider.Remove("GetAllFileByLeadId_" + addleadDCfile.LeadID);
                            }
                        }
                return true;
            }


            catch (DbEntityValidationException dbEx)
            {
                // Same validation-text builder as in AddNewLeadFile; this method logs and rethrows
                // both validation and other exceptions.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/addLeadDcoument", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/addLeadDcoument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at add Lead Dcoument");
                throw ex;
            }

        }


        /// <summary>
        /// Entry point for web-service callers posting a lead file with AttachmentType, LeadID
        /// and/or ExternalReference. It checks the attachment type, works out which lead the file
        /// belongs to, and then hands the request to AddLeadFileWebservice, returning that method's
        /// response unchanged. Rejections made here are also written with SaveWebServiceLog
        /// together with the caller's IP; responses coming back from AddLeadFileWebservice are not
        /// logged again by this method.
        /// </summary>
        public ResponseLeadFileWebserviceModel AddNewLeadFileForWebservice(RequestLeadFileModel requestleadfileModel, int UserId)
        {
            // One response object is filled on whichever path ends the call; the catch blocks fill
            // it too before rethrowing.
            ResponseLeadFileWebserviceModel objResponse = new ResponseLeadFileWebserviceModel();
            ErrorLogHandling ObjWebServiceErrorLogHandling = new ErrorLogHandling();

            try
            {
                // A missing, empty or blank AttachmentType ends the call with the "is required"
                // response in the final else.
                if (!string.IsNullOrWhiteSpace(requestleadfileModel.AttachmentType) && requestleadfileModel.AttachmentType != null)
                {
                    // Case-sensitive substring test, so "LeadFiles" anywhere in the value passes,
                    // while "leadfiles" goes to the "not in use" response.
                    if (requestleadfileModel.AttachmentType.Contains("LeadFiles"))
                    {
                        // First case: a non-blank ExternalReference with LeadID 0 means the caller
                        // identifies the lead only by its reference, which is resolved to a lead
                        // ID here.
                        if (requestleadfileModel.ExternalReference != null && !string.IsNullOrWhiteSpace(requestleadfileModel.ExternalReference) && requestleadfileModel.LeadID == 0)
                        {
                            // IsLeadIdExists returns 0 when no lead carries this reference, which
                            // is the value tested below.
                            var LeadId = IsLeadIdExists(requestleadfileModel.ExternalReference);
                            if (LeadId != 0)
                            {
                                // The resolved ID is written back into the request so
                                // AddLeadFileWebservice stores the file under that lead; the
                                // reference stays on the request and is stored with the file.
                                requestleadfileModel.LeadID = LeadId;
                                return objResponse = AddLeadFileWebservice(requestleadfileModel, UserId);
                            }
                            else
                            {
                                objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                                objResponse.CustomMessage = "Lead Id Does Not Exist.";
                                objResponse.SystemMessage = "";
                                objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                                objResponse.ErrorType = "Custom";
                                ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);
                                return objResponse;
                            }
                        }
                        else if (requestleadfileModel.ExternalReference == null && string.IsNullOrWhiteSpace(requestleadfileModel.ExternalReference))
                        {
                            // Second case is entered only when ExternalReference is null; an empty
                            // or blank string skips this block and goes to the shared checks
                            // further down.
                            var LeadID = requestleadfileModel.LeadID;
                            // With LeadID 0 and a null reference this block is skipped as well,
                            // and the shared checks below then look up lead 0.
                            if (requestleadfileModel.LeadID != 0)
                            {
                                bool isLeadExist = IsLeadIdDataExists((int)requestleadfileModel.LeadID);

                                if (isLeadExist)
                                {
                                    // When the lead has a stored external reference it is copied
                                    // onto the request, so the new file row carries the lead's
                                    // reference even though the caller did not send it.
                                    var ExetnalReference = IsExternalReferenceDataExists((int)requestleadfileModel.LeadID);
                                    if (ExetnalReference != null && ExetnalReference != "")
                                    {
                                        requestleadfileModel.ExternalReference = ExetnalReference;
                                        return objResponse = AddLeadFileWebservice(requestleadfileModel, UserId);
                                    }
                                    else
                                    {
                                        // A lead without a reference is still accepted; the file
                                        // row is then stored with a null ExternalReference.
                                        return objResponse = AddLeadFileWebservice(requestleadfileModel, UserId);
                                    }
                                }
                                else
                                {
                                    objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                                    objResponse.CustomMessage = "This LeadID is not available in the database.";
                                    objResponse.SystemMessage = "";
                                    objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                                    objResponse.ErrorType = "Custom";
                                    ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);
                                    return objResponse;
                                }       
                            }
                        }
                            
                        // Remaining requests, such as both LeadID and ExternalReference supplied,
                        // are checked here. The two lookups are independent: the lead must exist
                        // and the reference must exist on some lead, but they are not checked to
                        // belong to the same lead.
                        bool LeadRecord = IsLeadIdDataExists((int)requestleadfileModel.LeadID);
                        bool objExternalReference = IsExternalReferenceExists(requestleadfileModel.ExternalReference);

                        // The lead check decides first: a missing lead gives the "LeadID is not
                        // available" response even when the reference is unknown too.
                        if (LeadRecord)
                        {
                            if (objExternalReference)
                            {
                                return objResponse=AddLeadFileWebservice(requestleadfileModel,UserId);
                            }
                            else
                            {
                                objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                                objResponse.CustomMessage = "This ExternalReference is not available in the database.";
                                objResponse.SystemMessage = "";
                                objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                                objResponse.ErrorType = "Custom";
                                ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);
                                return objResponse;
                            }
                        }
                        else
                        {
                            objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                            objResponse.CustomMessage = "This LeadID is not available in the database.";
                            objResponse.SystemMessage = "";
                            objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                            objResponse.ErrorType = "Custom";
                            ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);
                            return objResponse;
                        }    
                    }
                    else
                    {
                        // Reached when AttachmentType is present but does not contain "LeadFiles".
                        objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                        objResponse.CustomMessage = "This AttachmentType is not in use.";
                        objResponse.SystemMessage = "";
                        objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                        objResponse.ErrorType = "Custom";
                        ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);
                        return objResponse;
                    }
                }
                else
                {
                    objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                    objResponse.CustomMessage = "The field 'AttachmentType' is required.";
                    objResponse.SystemMessage = "";
                    objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                    objResponse.ErrorType = "Custom";
                    ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);
                    return objResponse;

                }
            }
           
            catch (DbEntityValidationException dbEx)
            {
                // Validation failures are turned into a response and logged twice, to the
                // web-service log and to the error log, and the exception is then rethrown, so the
                // filled objResponse is not returned to the caller.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                objResponse.CustomMessage = errorMessages;
                objResponse.SystemMessage = dbEx.Message.ToString();
                objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                objResponse.ErrorType = "System";

                // SaveWebServiceLog receives the caller's e-mail, both messages, the action name,
                // the client IP from CommanHelper and the error type, matching the calls on the
                // rejection paths above.
                ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);

                ObjWebServiceErrorLogHandling.SaveError("", "System", "LeadFileRepository/AddNewRelationForWebservice", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                throw dbEx;
            }
            catch (Exception ex)
            {
                // Other exceptions are recorded only in the web-service log, not through
                // SaveError, before being rethrown.
                objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                objResponse.CustomMessage = "Error generating at Add New Lead File For Web service.";
                objResponse.SystemMessage = ex.Message.ToString();
                objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                objResponse.ErrorType = "System";
                ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestleadfileModel.EmailAddress, objResponse.CustomMessage, objResponse.SystemMessage, objResponse.ActionName, CommanHelper.GetIPAddress(), objResponse.ErrorType);
                throw ex;
            }

        }

        /// <summary>
        /// Maps an external reference to a lead ID, returning 0 when no lead has it. Selecting only
        /// LeadID makes FirstOrDefault return 0 for an empty result, so a lead whose ID were 0
        /// could not be told apart from none; with several matches the first row the database
        /// returns is used.
        /// </summary>
        public int IsLeadIdExists(string externalreference)
        {

            try
            {
                int LeadId = 0;
                var objexternalreference = dataContext.Leads.Where(r => r.ExternalReference == externalreference).Select(r => r.LeadID).FirstOrDefault();
                // Both branches return the query result in effect: a found ID is returned as is
                // and 0 stays 0.
                if (objexternalreference != 0)
                {
                    return LeadId = objexternalreference;
                }
                else
                {
                    return LeadId;
                }
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/IsLeadIdExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Lead Id Exists Or Not.");
                throw ex;
            }
        }

        /// <summary>
        /// True when at least one lead row has this ID. The matching rows are loaded with ToList
        /// before counting, so the count runs in memory.
        /// </summary>
        public bool IsLeadIdDataExists(int leadid)
        {
            try
            {
                // The error log entry in the catch below uses the action name of IsLeadIdExists,
                // so entries from both methods share that label.
                var leadList = dataContext.Leads.Where(u => u.LeadID == leadid).ToList();
                return leadList.Count() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/IsLeadIdExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Lead Id Exists Id Exists Or Not.");
                throw ex;
            }
        }

        /// <summary>
        /// True when any lead carries this external reference, regardless of which lead it is; the
        /// matching rows are loaded and counted in memory.
        /// </summary>
        public bool IsExternalReferenceExists(string ExternalReference)
        {
            try
            {
                var objexternalreference = dataContext.Leads.Where(u => u.ExternalReference == ExternalReference).ToList();
                return objexternalreference.Count() > 0 ? true : false;
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Validates a resolved web-service file request, writes the decoded file to disk and
        /// inserts the LeadFile row, returning a response with the new LeadFileID on success. All
        /// callers set LeadID before calling. Every failure, including exceptions, comes back as a
        /// response rather than being thrown, and this method writes nothing to the web-service log
        /// itself.
        /// </summary>
        public ResponseLeadFileWebserviceModel AddLeadFileWebservice(RequestLeadFileModel requestleadfileModel, int UserId)
        {
            ResponseLeadFileWebserviceModel objResponse = new ResponseLeadFileWebserviceModel();
            ErrorLogHandling ObjWebServiceErrorLogHandling = new ErrorLogHandling();
            try
            {
                // Set once a target folder is known, either from the request or from the system
                // constraint row.
                bool checkExportfilepath = false;
                // A caller-supplied ExportFilePath is used as given and no system constraint is
                // read.
                if (requestleadfileModel.ExportFilePath != null && requestleadfileModel.ExportFilePath != "")
                {
                    checkExportfilepath = true;
                }
                else
                {

                    // Default folder comes from the single active SystemConstraints row of type
                    // "UNC Path" named "UNC Lead File WebService" with KeyField "UNC"; its
                    // KeyValue is the folder.
                    var systemconstraints = dataContext.SystemConstraints.Where(u => u.SystemConstraintType == "UNC Path" && u.IsActive == true && u.SystemConstraintName == "UNC Lead File WebService" && u.KeyField == "UNC").FirstOrDefault();

                    // Without that configuration row there is nowhere to write the file, so the
                    // request is rejected before any field checks.
                    if (systemconstraints == null)
                    {
                        objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                        objResponse.CustomMessage = "System contraint is not exists in database.";
                        objResponse.SystemMessage = "";
                        objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                        objResponse.ErrorType = "Custom";
                        return objResponse;
                    }

                    // The configured folder is written into the request object itself, so the
                    // caller's instance leaves this method with ExportFilePath filled in.
                    requestleadfileModel.ExportFilePath = systemconstraints.KeyValue.ToString();
                    checkExportfilepath = true;

                }

                // Both branches above either set this flag or return, so from here on a folder is
                // always known.
                if (checkExportfilepath)
                {
                    //Added additional condition for FileType and DocumentName condition.
                    if (requestleadfileModel.FileType != null && requestleadfileModel.FileType != "")
                    {
                        // Checks run in a fixed order: FileType, then DocumentName, then FileData,
                        // and only the first missing field is reported.
                        if (requestleadfileModel.DocumentName != null && requestleadfileModel.DocumentName != "")
                        {

                            if (requestleadfileModel.FileData != null && requestleadfileModel.FileData != "")
                            {
                                // The name is checked with PolicyFileRepository.IsPlainFileName
                                // before it is joined to the folder; a false result rejects the
                                // request with no file written.
                                if (!PolicyFileRepository.IsPlainFileName(requestleadfileModel.DocumentName))
                                {
                                    objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                                    objResponse.CustomMessage = "The field 'DocumentName' is not a valid file name.";
                                    objResponse.SystemMessage = "";
                                    objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                                    objResponse.ErrorType = "Custom";
                                    return objResponse;
                                }

                                // DocumentName must be unique across all lead files, not only
                                // within this lead, because IsDocumentFileNameExists searches
                                // every LeadFile row by name.
                                bool documentName = IsDocumentFileNameExists(requestleadfileModel.DocumentName);
                                if (!documentName)
                                {

                                    //Create the directory.
                                    if (!Directory.Exists(requestleadfileModel.ExportFilePath))
                                    {
                                        // CreateDirectory also creates missing parent folders, so
                                        // a deep configured path works on first use.
                                        Directory.CreateDirectory(requestleadfileModel.ExportFilePath);
                                    }

                                    // Convert base 64 string to file and store in physical location.
                                    string ExportFileName = requestleadfileModel.ExportFilePath + requestleadfileModel.DocumentName;
                                    // Invalid base64 makes Convert.FromBase64String throw a
                                    // FormatException, which the general catch turns into a
                                    // "System" response; by then the folder may already have been
                                    // created. An existing file with the same path is overwritten.
                                    File.WriteAllBytes(ExportFileName, Convert.FromBase64String(requestleadfileModel.FileData));

                                    //Save into database
                                    var leadfile = new LeadFile();

                                    // The row's path is the same concatenation used for writing,
                                    // so ExportFilePath must end with a separator. Example:
                                    // "files/" + "a.pdf" gives "files/a.pdf".
                                    leadfile.LeadID = requestleadfileModel.LeadID;
                                    leadfile.ExportFilePath = requestleadfileModel.ExportFilePath + requestleadfileModel.DocumentName;
                                    leadfile.FileType = requestleadfileModel.FileType;

                                    // A caller-supplied creator is kept when it is neither null
                                    // nor 0; otherwise the authenticated web-service user passed
                                    // in as UserId is recorded.
                                    if (requestleadfileModel.CreatedUser != 0 && requestleadfileModel.CreatedUser != null)
                                        leadfile.CreatedUser = requestleadfileModel.CreatedUser;
                                    else
                                        leadfile.CreatedUser = UserId;


                                    leadfile.UpdatedUser = null;

                                    // A supplied CreatedAt string is parsed with
                                    // Convert.ToDateTime under the current culture; text that does
                                    // not parse throws a FormatException and ends in the general
                                    // catch with a "System" response.
                                    if (requestleadfileModel.CreatedAt != "" && requestleadfileModel.CreatedAt != null)
                                        leadfile.CreatedAt = Convert.ToDateTime(requestleadfileModel.CreatedAt);
                                    else
                                        leadfile.CreatedAt = DateTime.Now;

                                    leadfile.DocumentName = requestleadfileModel.DocumentName;
                                    leadfile.ExternalReference = requestleadfileModel.ExternalReference; //Note : For future entry to known about document reference no.


                                    // The bytes are already on disk at this point; if AddNew
                                    // throws, the catch blocks below return an error response and
                                    // the written file stays in place.
                                    AddNew(leadfile);
                                    // The lead's cached file list is removed so the new file shows
                                    // up on the next GetAllFileByLeadId call.
                                    cacheProvider.Remove("GetAllFileByLeadId_" + leadfile.LeadID);
                                    // LeadFileID is read after AddNew, which is when the stored
                                    // row's ID is available on the entity; failure responses leave
                                    // LeadFileID at its default.
                                    objResponse.LeadFileID = leadfile.LeadFileID;
                                    objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                                    objResponse.CustomMessage = "The File was added successfully.";
                                    objResponse.SystemMessage = "";
                                    objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                                    objResponse.ErrorType = "";
                                    return objResponse;
                                }
                                else
                                {
                                    // A name clash is reported before anything is written, so an
                                    // existing file on disk with this name is not overwritten by
                                    // this path.
                                    objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                                    objResponse.CustomMessage = "The DocumentName Already Exist.";
                                    objResponse.SystemMessage = "";
                                    objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                                    objResponse.ErrorType = "Custom";
                                    return objResponse;
                                }
                            }
                            else
                            {
                                objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                                objResponse.CustomMessage = "The field 'FileData' is required.";
                                objResponse.SystemMessage = "";
                                objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                                objResponse.ErrorType = "Custom";
                                return objResponse;
                            }
                        }
                        else
                        {
                            objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                            objResponse.CustomMessage = "The field 'DocumentName' is required.";
                            objResponse.SystemMessage = "";
                            objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                            objResponse.ErrorType = "Custom";
                            return objResponse;
                        }
                    }
                    else
                    {
                        objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                        objResponse.CustomMessage = "The field 'FileType' is required.";
                        objResponse.SystemMessage = "";
                        objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                        objResponse.ErrorType = "Custom";
                        return objResponse;
                    }
                }
                else
                {
                    objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                    objResponse.CustomMessage = "An ExportFilePath Not available In System Constraint.";
                    objResponse.SystemMessage = "";
                    objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                    objResponse.ErrorType = "Custom";
                    return objResponse;
                }

            }
            catch (DbEntityValidationException dbEx)
            {
                // Same validation-text builder as above, but here the text is returned in
                // CustomMessage instead of being logged or rethrown.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                objResponse.CustomMessage = errorMessages;
                objResponse.SystemMessage = dbEx.Message.ToString();
                objResponse.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                objResponse.ErrorType = "System";

                return objResponse;
            }
            catch (Exception ex)
            {
                // Any other exception, for example from decoding, parsing the date or writing the
                // file, becomes a "System" response carrying the exception message.
                objResponse.EmailAddress = requestleadfileModel.EmailAddress;
                objResponse.CustomMessage = "Error generating at Add Lead File Web service.";
                objResponse.SystemMessage = ex.Message.ToString();
                objResponse.ActionName = "LeadFileRepository/AddLeadFileWebservice";
                objResponse.ErrorType = "System";
                return objResponse;
            }

        }


        /// <summary>
        /// True when the active lead-file UNC constraint row holds exactly this path as KeyValue;
        /// the filter matches the one used in AddLeadFileWebservice with the path added. It has no
        /// error handling of its own, so database exceptions reach the caller directly.
        /// </summary>
        public bool IsExportFilePathExists(string exportfilePath)
        {

            var systemconstraints = dataContext.SystemConstraints.Where(u => u.SystemConstraintType == "UNC Path" && u.IsActive == true && u.SystemConstraintName == "UNC Lead File WebService" && u.KeyField == "UNC" && u.KeyValue == exportfilePath).ToList();
            if (systemconstraints.Count() > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when any lead file, under any lead, already has this exact DocumentName; the
        /// matching rows are loaded and counted in memory.
        /// </summary>
        public bool IsDocumentFileNameExists(string documentfileName)
        {

            var systemconstraints = dataContext.LeadFiles.Where(u => u.DocumentName == documentfileName).ToList();
            if (systemconstraints.Count() > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the lead's external reference, or null both when the lead does not exist and
        /// when its reference is null or empty, so callers only need one null test.
        /// </summary>
        public string IsExternalReferenceDataExists(int leadid)
        {
            try
            {
                string ExetnalReference = null;
                // Selecting a string column makes FirstOrDefault return null when no lead matches.
                var objexternalreference = dataContext.Leads.Where(r => r.LeadID == leadid).Select(r => r.ExternalReference).FirstOrDefault();
                if (objexternalreference != "" && objexternalreference != null)
                {
                    return ExetnalReference = objexternalreference;
                }
                else
                {
                    return ExetnalReference;
                }
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/IsExternalReferenceDataExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Data Exists.");
                throw ex;
            }
        }

        /// <summary>
        /// Replaces a file's ExportFilePath with a fixed video-player URL prefix followed by the
        /// given value and saves it, returning true. Example: exportFilePath "12345" becomes the
        /// prefix followed by "12345"; no separator is added, so the value must be only the part
        /// after the prefix.
        /// </summary>
        public bool UpdateLeadFile(int leadFileId, string exportFilePath)
        {
            try
            {
                var savedLead = dataContext.LeadFiles.FirstOrDefault(l => l.LeadFileID == leadFileId);
                // The loaded row already has this ID, so reassigning it leaves the key unchanged.
                savedLead.LeadFileID = leadFileId;
                savedLead.ExportFilePath = "https://player.vimeo.com/video/" + exportFilePath;
                Update(savedLead);
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/UpdateLeadFile", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errorMessages);
                // Validation failures are logged and reported as false; any other exception is
                // rethrown to the caller.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Web-service entry that finds the target lead from a KeyField/KeyValue pair, copies the
        /// request into a RequestLeadFileModel and passes it to AddLeadFileWebservice, then maps
        /// that response into a ResponseFileWebserviceModel. Only its own exceptions are logged,
        /// and they are returned as "System" responses rather than rethrown. It does not apply the
        /// AttachmentType check done by AddNewLeadFileForWebservice.
        /// </summary>
        public ResponseFileWebserviceModel AddNewFileForWebserviceByLead(RequestFileModel requestfileModel, int UserId)
        {
            // The outer response returned to the caller; FileID is copied from the inner
            // response's LeadFileID on the success paths.
            ResponseFileWebserviceModel obj = new ResponseFileWebserviceModel();
            ErrorLogHandling ObjWebServiceErrorLogHandling = new ErrorLogHandling();
            try
            {
                ResponseLeadFileWebserviceModel objResponse = new ResponseLeadFileWebserviceModel();
                // KeyField is matched by lower-cased substring in the order leadid,
                // externalreference, externalid, objectid, relationid, and the first match wins.
                // Example: "LeadID" and "leadid_value" both take the first branch. A null KeyField
                // throws here and ends in the general catch.
                if (requestfileModel.KeyField.ToLower().Contains("leadid"))
                {
                    // Non-numeric text throws a FormatException that the general catch turns into
                    // a "System" response; a null KeyValue converts to 0 and so becomes a lookup
                    // of lead 0.
                    var leadId = Convert.ToInt32(requestfileModel.KeyValue);
                    bool isLeadExist = IsLeadIdDataExists((int)leadId);

                    if (isLeadExist)
                    {
                        RequestLeadFileModel requestFile = new RequestLeadFileModel();
                        requestFile.LeadID = leadId;
                        requestFile.ExportFilePath = requestfileModel.ExportFilePath;
                        requestFile.FileType = requestfileModel.FileType;
                        requestFile.FileData = requestfileModel.FileData;
                        requestFile.DocumentName = requestfileModel.DocumentName;
                        // The numeric attachment type is converted to text only to fill the field;
                        // AddLeadFileWebservice does not read AttachmentType.
                        requestFile.AttachmentType = Convert.ToString(requestfileModel.AttachmentTypeID);
                        requestFile.CreatedAt = requestfileModel.CreatedAt;
                        requestFile.CreatedUser = requestfileModel.CreatedUser;

                        // Every field check, the file write and the insert happen inside
                        // AddLeadFileWebservice; its Custom or System outcome is copied into obj
                        // field by field.
                        objResponse = AddLeadFileWebservice(requestFile, UserId);

                        // On a rejected request LeadFileID is left at its default, so FileID
                        // carries that default too.
                        obj.FileID = objResponse.LeadFileID;
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = objResponse.CustomMessage;
                        obj.SystemMessage = objResponse.SystemMessage;
                        obj.ActionName = objResponse.ActionName;
                        obj.ErrorType = objResponse.ErrorType;
                        return obj;
                    }
                    else
                    {
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = "This LeadID is not available in the database.";
                        obj.SystemMessage = "";
                        obj.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                        obj.ErrorType = "Custom";
                        return obj;
                    }
                }
                else if (requestfileModel.KeyField.ToLower().Contains("externalreference"))
                {
                    // Unlike the other key types, an external reference must be non-blank before
                    // the lookup runs.
                    if (requestfileModel.KeyValue != null && !string.IsNullOrWhiteSpace(requestfileModel.KeyValue))
                    {
                        // Resolved with the same reference lookup as AddNewLeadFileForWebservice;
                        // 0 means no lead has this reference.
                        var LeadId = IsLeadIdExists(requestfileModel.KeyValue);
                        if (LeadId != 0)
                        {
                            RequestLeadFileModel requestFile = new RequestLeadFileModel();
                            // ExternalReference is not copied into requestFile on this path, so
                            // the stored file row does not get the reference used to find the
                            // lead.
                            requestFile.LeadID = LeadId;
                            requestFile.ExportFilePath = requestfileModel.ExportFilePath;
                            requestFile.FileType = requestfileModel.FileType;
                            requestFile.FileData = requestfileModel.FileData;
                            requestFile.DocumentName = requestfileModel.DocumentName;
                            requestFile.AttachmentType = Convert.ToString(requestfileModel.AttachmentTypeID);
                            requestFile.CreatedAt = requestfileModel.CreatedAt;
                            requestFile.CreatedUser = requestfileModel.CreatedUser;

                            objResponse = AddLeadFileWebservice(requestFile, UserId);

                            obj.FileID = objResponse.LeadFileID;
                            obj.EmailAddress = requestfileModel.EmailAddress;
                            obj.CustomMessage = objResponse.CustomMessage;
                            obj.SystemMessage = objResponse.SystemMessage;
                            obj.ActionName = objResponse.ActionName;
                            obj.ErrorType = objResponse.ErrorType;
                            return obj;
                        }
                        else
                        {
                            obj.EmailAddress = requestfileModel.EmailAddress;
                            obj.CustomMessage = "This externalreference related LeadID is not available in the database.";
                            obj.SystemMessage = "";
                            obj.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                            obj.ErrorType = "Custom";
                            return obj;
                        }
                    }
                    else
                    {
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = "The field 'KeyValue' is required.";
                        obj.SystemMessage = "";
                        obj.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                        obj.ErrorType = "Custom";
                        return obj;
                    }
                }
                else if (requestfileModel.KeyField.ToLower().Contains("externalid"))
                {
                    // Resolves the lead by the ExternalID column; a null or blank KeyValue is
                    // passed to the query as is and normally yields 0.
                    var LeadId = IsExistLeadIdByExternalId(requestfileModel.KeyValue);

                    if (LeadId != 0)
                    {
                        RequestLeadFileModel requestFile = new RequestLeadFileModel();
                        requestFile.LeadID = LeadId;
                        requestFile.ExportFilePath = requestfileModel.ExportFilePath;
                        requestFile.FileType = requestfileModel.FileType;
                        requestFile.FileData = requestfileModel.FileData;
                        requestFile.DocumentName = requestfileModel.DocumentName;
                        requestFile.AttachmentType = Convert.ToString(requestfileModel.AttachmentTypeID);
                        requestFile.CreatedAt = requestfileModel.CreatedAt;
                        requestFile.CreatedUser = requestfileModel.CreatedUser;

                        objResponse = AddLeadFileWebservice(requestFile, UserId);

                        obj.FileID = objResponse.LeadFileID;
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = objResponse.CustomMessage;
                        obj.SystemMessage = objResponse.SystemMessage;
                        obj.ActionName = objResponse.ActionName;
                        obj.ErrorType = objResponse.ErrorType;
                        return obj;
                    }
                    else
                    {
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = "This externalId related LeadID is not available in the database.";
                        obj.SystemMessage = "";
                        obj.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                        obj.ErrorType = "Custom";
                        return obj;
                    }
                }
                else if (requestfileModel.KeyField.ToLower().Contains("objectid"))
                {
                    // Resolves the lead by the ObjectID column through IsExistLeadIdByObjectId; 0
                    // means no match.
                    var LeadId = IsExistLeadIdByObjectId(requestfileModel.KeyValue);

                    if (LeadId != 0)
                    {
                        RequestLeadFileModel requestFile = new RequestLeadFileModel();
                        requestFile.LeadID = LeadId;
                        requestFile.ExportFilePath = requestfileModel.ExportFilePath;
                        requestFile.FileType = requestfileModel.FileType;
                        requestFile.FileData = requestfileModel.FileData;
                        requestFile.DocumentName = requestfileModel.DocumentName;
                        requestFile.AttachmentType = Convert.ToString(requestfileModel.AttachmentTypeID);
                        requestFile.CreatedAt = requestfileModel.CreatedAt;
                        requestFile.CreatedUser = requestfileModel.CreatedUser;

                        objResponse = AddLeadFileWebservice(requestFile, UserId);

                        obj.FileID = objResponse.LeadFileID;
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = objResponse.CustomMessage;
                        obj.SystemMessage = objResponse.SystemMessage;
                        obj.ActionName = objResponse.ActionName;
                        obj.ErrorType = objResponse.ErrorType;
                        return obj;
                    }
                    else
                    {
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = "This ObjectID related LeadID is not available in the database.";
                        obj.SystemMessage = "";
                        obj.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                        obj.ErrorType = "Custom";
                        return obj;
                    }
                }
                else if (requestfileModel.KeyField.ToLower().Contains("relationid"))
                {
                    // Resolves the lead by the RelationID column through
                    // IsExistLeadIdByRelationId; 0 means no match.
                    var LeadId = IsExistLeadIdByRelationId(requestfileModel.KeyValue);

                    if (LeadId != 0)
                    {
                        RequestLeadFileModel requestFile = new RequestLeadFileModel();
                        requestFile.LeadID = LeadId;
                        requestFile.ExportFilePath = requestfileModel.ExportFilePath;
                        requestFile.FileType = requestfileModel.FileType;
                        requestFile.FileData = requestfileModel.FileData;
                        requestFile.DocumentName = requestfileModel.DocumentName;
                        requestFile.AttachmentType = Convert.ToString(requestfileModel.AttachmentTypeID);
                        requestFile.CreatedAt = requestfileModel.CreatedAt;
                        requestFile.CreatedUser = requestfileModel.CreatedUser;

                        objResponse = AddLeadFileWebservice(requestFile, UserId);

                        obj.FileID = objResponse.LeadFileID;
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = objResponse.CustomMessage;
                        obj.SystemMessage = objResponse.SystemMessage;
                        obj.ActionName = objResponse.ActionName;
                        obj.ErrorType = objResponse.ErrorType;
                        return obj;
                    }
                    else
                    {
                        obj.EmailAddress = requestfileModel.EmailAddress;
                        obj.CustomMessage = "This relationId related LeadID is not available in the database.";
                        obj.SystemMessage = "";
                        obj.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                        obj.ErrorType = "Custom";
                        return obj;
                    }
                }
                else
                {
                    // Any KeyField containing none of the five recognised substrings ends here.
                    obj.EmailAddress = requestfileModel.EmailAddress;
                    obj.CustomMessage = "The keyfield does not match available list.";
                    obj.SystemMessage = "";
                    obj.ActionName = "LeadFileRepository/AddNewLeadFileForWebservice";
                    obj.ErrorType = "Custom";
                    return obj;
                }
                return obj;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Validation errors are written into CustomMessage and logged to the web-service
                // log, then returned instead of rethrown.
                var errorMessages = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                obj.EmailAddress = requestfileModel.EmailAddress;
                obj.CustomMessage = errorMessages;
                obj.SystemMessage = dbEx.Message.ToString();
                obj.ActionName = "LeadFileRepository/AddNewFileForWebserviceByLead";
                obj.ErrorType = "System";


                // Only the exception paths of this method write to the web-service log; the
                // "Custom" rejections above are returned without logging.
                ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestfileModel.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                return obj;
            }
            catch (Exception ex)
            {
                // Every other exception, such as a null KeyField or a non-numeric lead ID, ends as
                // a "System" response with the exception message.
                obj.EmailAddress = requestfileModel.EmailAddress;
                obj.CustomMessage = "Error generating at Add Lead File Web service.";
                obj.SystemMessage = ex.Message.ToString();
                obj.ActionName = "LeadFileRepository/AddNewFileForWebserviceByLead";
                obj.ErrorType = "System";
                ObjWebServiceErrorLogHandling.SaveWebServiceLog(requestfileModel.EmailAddress, obj.CustomMessage, obj.SystemMessage, obj.ActionName, CommanHelper.GetIPAddress(), obj.ErrorType);
                return obj;
            }
        }

        /// <summary>
        /// Maps an ExternalID to a lead ID, returning 0 when none matches because the projected int
        /// defaults to 0; with several matches the first row the database returns is used.
        /// </summary>
        public int IsExistLeadIdByExternalId(string externalId)
        {
            try
            {
                int LeadId = 0;
                var ObjexternalId = dataContext.Leads.Where(r => r.ExternalID == externalId).Select(r => r.LeadID).FirstOrDefault();
                if (ObjexternalId != 0)
                {
                    return LeadId = ObjexternalId;
                }
                else
                {
                    return LeadId;
                }
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/IsExistLeadIdByExternalId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistLeadIdByExternalId.");
                throw ex;
            }
        }


        /// <summary>
        /// Maps an ObjectID to a lead ID with the same rule: the first matching lead's ID, or 0
        /// when there is none.
        /// </summary>
        public int IsExistLeadIdByObjectId(string objectId)
        {
            try
            {
                int LeadId = 0;
                var ObjexternalId = dataContext.Leads.Where(r => r.ObjectID == objectId).Select(r => r.LeadID).FirstOrDefault();
                if (ObjexternalId != 0)
                {
                    return LeadId = ObjexternalId;
                }
                else
                {
                    return LeadId;
                }
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/IsExistLeadIdByObjectId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistLeadIdByObjectId.");
                throw ex;
            }
        }

        /// <summary>
        /// Maps a RelationID to a lead ID with the same rule: the first matching lead's ID, or 0
        /// when there is none; errors are logged under this method's name and rethrown.
        /// </summary>
        public int IsExistLeadIdByRelationId(string relationId)
        {
            try
            {
                int LeadId = 0;
                var ObjexternalId = dataContext.Leads.Where(r => r.RelationID == relationId).Select(r => r.LeadID).FirstOrDefault();
                if (ObjexternalId != 0)
                {
                    return LeadId = ObjexternalId;
                }
                else
                {
                    return LeadId;
                }
            }
            catch (Exception ex)
            {
                var ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "LeadFileRepository/IsExistLeadIdByRelationId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistLeadIdByRelationId.");
                throw ex;
            }
        }


    }
}
