/*
 * Reads, writes and validates policy file records through the Entity Framework context inherited
 * from BaseRepository, and keeps a per-policy cached file list in step with those writes.
 * GetAllFileByPolicyId fills the cache under "GetAllFileByPolicyId_" plus the policy ID. The
 * insert, update and delete paths remove that same key after changing a row, so the next read goes
 * back to the database. The web-service entry point AddNewFileForWebserviceByPolicy resolves a
 * policy from a policy ID, external reference or relation ID, writes that policy ID into the
 * request's KeyValue and hands off to AddPolicyFileWebservice. That method validates the request,
 * writes the Base64 payload to disk and inserts a row. Web-service failures come back as response
 * objects with ErrorType "Custom" or "System", while the other methods log through
 * ErrorLogHandling and rethrow.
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
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;
using System.IO;

namespace CalvoVio.Model.Repository
{
    public class PolicyFileRepository : BaseRepository<PolicyFile, CalvoVioDBContext>, IPolicyFileRepository
    {

        /// <summary>
        /// All cache reads and removals in this instance go through this provider; the key built on
        /// reads must match the strings passed to Remove on every write, or a stale list keeps
        /// being served.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();


        /// <summary>
        /// Returns the file row with the given ID projected to PolicyFileModel, or null when no row
        /// matches; this lookup neither reads nor updates the cache.
        /// </summary>
        public PolicyFileModel GetFileByPolicyFileID(int policyFileId)
        {
            try
            {
                // The projection runs inside the query, so only the listed columns are copied and
                // any other model property stays at its default.
                var fileModel = dataContext.PolicyFiles.Where(filedata => filedata.PolicyFileID == policyFileId).Select(filedata => new PolicyFileModel()
                {
                    PolicyFileID = filedata.PolicyFileID,
                    PolicyID = filedata.PolicyID,
                    ExportFilePath = filedata.ExportFilePath,
                    FileType = filedata.FileType,
                    CreatedUser = filedata.CreatedUser,
                    UpdatedUser = filedata.UpdatedUser,
                    CreatedAt = filedata.CreatedAt,
                    UpdatedAt = filedata.UpdatedAt,
                    ExportFileNo = filedata.ExportFileNo,
                    DocumentName = filedata.DocumentName
                }).FirstOrDefault();

                return fileModel;
            }
            catch (Exception ex)
            {
                // Logs the failure with the method path and stack trace, then rethrows so the
                // caller still sees the exception.
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/GetFileByPolicyFileID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get File By Policy File ID");
                throw ex;
            }

        }

        /// <summary>
        /// Returns every file of one policy, newest CreatedAt first, and serves a cached list when
        /// one is present. Example: policyId 42 uses the key "GetAllFileByPolicyId_42".
        /// </summary>
        public IList<PolicyFileModel> GetAllFileByPolicyId(int policyId)
        {
            try
            {
                List<PolicyFileModel> filelist = new List<PolicyFileModel>();
                string key = "";
                key = "GetAllFileByPolicyId_" + policyId;

                // Both switches are read up front but only matter on a cache miss; an entry
                // already in the cache is returned even if caching was disabled after it was
                // stored.
                bool IsDisableCache = CommanMethods.IsDisableCache();
                string DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                if (cacheProvider.IsSet(key))
                {
                    filelist = (List<PolicyFileModel>)cacheProvider.Get(key);
                }
                else
                {
                    // Ordering happens in the database before ToList, so the list that gets cached
                    // keeps the newest-first order.
                    var Objfiledata = dataContext.PolicyFiles.Where(filedata => filedata.PolicyID == policyId).Select(filedata => new PolicyFileModel()
                    {
                        PolicyFileID = filedata.PolicyFileID,
                        PolicyID = filedata.PolicyID,
                        ExportFilePath = filedata.ExportFilePath,
                        FileType = filedata.FileType,
                        CreatedUser = filedata.CreatedUser,
                        UpdatedUser = filedata.UpdatedUser,
                        CreatedAt = filedata.CreatedAt,
                        UpdatedAt = filedata.UpdatedAt,
                        ExportFileNo = filedata.ExportFileNo,
                        DocumentName = filedata.DocumentName
                    }).OrderByDescending(filedata => filedata.CreatedAt);

                    filelist = Objfiledata.ToList();
                    if (!IsDisableCache)
                    {
                        // Derives the prefix for the per-key switch: "GetAllFileByPolicyId_42"
                        // splits on '_' into "GetAllFileByPolicyId" and "42", and the first part
                        // plus "_" gives "GetAllFileByPolicyId_".
                        var stringKey = key.Split('_');
                        string disablecachekey = (stringKey[0].ToString() + "_");

                        // Case-insensitive substring test against the DisableCacheByKey app
                        // setting, so listing "getallfilebypolicyid_" anywhere in it stops this
                        // list from being cached while other keys still are. ToLower is called on
                        // the setting directly, so the setting has to be present.
                        if (!DisableCacheByKey.ToLower().Contains(disablecachekey.ToLower()))
                        {
                            // 1440 is the lifetime argument handed to CacheProvider.Set; the entry
                            // also leaves early whenever a write path removes this key.
                            cacheProvider.Set(key, filelist, 1440);
                        }
                    }

                }
                // On a miss with no matching rows the result is an empty list.
                return filelist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/GetAllFileByPolicyId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All File By Policy Id");
                throw ex;
            }
        }

        /// <summary>
        /// Copies the model into a new entity, adds it through the base repository and returns the
        /// entity's PolicyFileID. CreatedAt is always stamped with the local current time, whatever
        /// the model carried, and UpdatedAt is not copied.
        /// </summary>
        public int AddNewPolicyFile(PolicyFileModel policyFileModel)
        {
            try
            {
                PolicyFile ObjPolicyFile = new PolicyFile();
                ObjPolicyFile.PolicyFileID = policyFileModel.PolicyFileID;
                ObjPolicyFile.PolicyID = policyFileModel.PolicyID;
                ObjPolicyFile.ExportFilePath = policyFileModel.ExportFilePath;
                ObjPolicyFile.FileType = policyFileModel.FileType;
                ObjPolicyFile.CreatedUser = policyFileModel.CreatedUser;
                ObjPolicyFile.UpdatedUser = policyFileModel.UpdatedUser;
                ObjPolicyFile.CreatedAt = DateTime.Now;
                ObjPolicyFile.ExportFileNo = policyFileModel.ExportFileNo;
                ObjPolicyFile.DocumentName = policyFileModel.DocumentName;
                AddNew(ObjPolicyFile);


                // Drops the cached list of the affected policy so the next GetAllFileByPolicyId
                // call re-reads it; skipped when PolicyID is 0 or null.
                if (ObjPolicyFile.PolicyID != 0 && ObjPolicyFile.PolicyID != null)
                {
                    cacheProvider.Remove("GetAllFileByPolicyId_" + ObjPolicyFile.PolicyID);
                }

                // Read after AddNew, so the caller receives whatever ID the base class leaves on
                // the entity once the add returns.
                return ObjPolicyFile.PolicyFileID;

            }
            catch (DbEntityValidationException ex)
            {
                // Builds a readable message from the validation errors: a header naming the entity
                // type and state, then one line per failing property with its name and error text.
                string error = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/AddNewPolicyFile", ex.StackTrace.ToString(), ex.Message.ToString(), error);
                throw ex;

            }
            catch (Exception ex)
            {
                // Failures other than validation errors are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Loads the row by PolicyFileID, deletes it if found and clears the cached list. Returns
        /// true both when a row was deleted and when none matched, so only an exception signals
        /// failure.
        /// </summary>
        public bool DeletePolicyFile(PolicyFileModel policyFileModel)
        {
            try
            {
                PolicyFile objPolicyFile = GetBy(wf => wf.PolicyFileID == policyFileModel.PolicyFileID);
                if (objPolicyFile != null)
                {
                    Delete(objPolicyFile);

                    // The key uses the PolicyID from the caller's model rather than the one stored
                    // on the deleted row, so the caller must pass the matching policy for the
                    // right list to be cleared.
                    cacheProvider.Remove("GetAllFileByPolicyId_" + policyFileModel.PolicyID);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/DeletePolicyFile", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Policy File");
                throw ex;
            }
        }

        /// <summary>
        /// Inserts or updates one PolicyFile row per document, matching existing rows on the pair
        /// of PolicyID and full path; an empty list changes nothing and returns true.
        /// </summary>
        public bool addPolicyDocument(IList<DocumentModel> documentModel)
        {
            try
            {
                foreach (var docfile in documentModel)
                {
                    // Path is plain string concatenation, so DocumentPath has to end with a
                    // separator: "C:\Docs\" + "a.pdf" gives "C:\Docs\a.pdf", while "C:\Docs" +
                    // "a.pdf" gives "C:\Docsa.pdf".
                    var epath = docfile.DocumentPath + docfile.FileName;

                    string extension = System.IO.Path.GetExtension(epath);

                    string DocName = "";
                    // The stored name takes its extension from the real file: DocumentName
                    // "Contract" with FileName "x1.pdf" becomes "Contract.pdf"; a file without an
                    // extension adds nothing.
                    DocName = docfile.DocumentName + extension;

                    // Rows are matched by policy and full path, so the same file under another
                    // policy becomes a new row.
                    var policyFileModel = dataContext.PolicyFiles.Where(i => i.PolicyID == docfile.PolicyID && i.ExportFilePath == epath).FirstOrDefault();
                    if (policyFileModel == null)
                    {
                        PolicyFile ObjPolicyFile = new PolicyFile();
                        ObjPolicyFile.PolicyID = docfile.PolicyID;
                        ObjPolicyFile.ExportFilePath = docfile.DocumentPath + docfile.FileName;
                        ObjPolicyFile.FileType = "Document Type";
                        // The creating user comes from the current session, not from the document
                        // model.
                        ObjPolicyFile.CreatedUser = SessionHelper.UserID;
                        ObjPolicyFile.CreatedAt = DateTime.Now;
                        ObjPolicyFile.ExportFileNo = "";
                        ObjPolicyFile.DocumentName = DocName;
                        AddNew(ObjPolicyFile);

                        // Cleared per document, so a batch spanning several policies clears each
                        // of their lists.
                        if (ObjPolicyFile.PolicyID != 0 && ObjPolicyFile.PolicyID != null)
                        {
                            cacheProvider.Remove("GetAllFileByPolicyId_" + ObjPolicyFile.PolicyID);
                        }

                    }
                    else
                    {
                        // Reuses the entity returned by the lookup, so Update writes changed
                        // fields of that same row while CreatedUser and CreatedAt keep their
                        // earlier values.
                        PolicyFile ObjPolicyFile = policyFileModel;
                        ObjPolicyFile.PolicyID = docfile.PolicyID;
                        ObjPolicyFile.ExportFilePath = docfile.DocumentPath + docfile.FileName;
                        ObjPolicyFile.FileType = "Document Type";
                        ObjPolicyFile.UpdatedUser = SessionHelper.UserID;
                        ObjPolicyFile.UpdatedAt = DateTime.Now;
                        ObjPolicyFile.ExportFileNo = "";
                        ObjPolicyFile.DocumentName = DocName;
                        Update(ObjPolicyFile);

                        if (ObjPolicyFile.PolicyID != 0 && ObjPolicyFile.PolicyID != null)
                        {
                            cacheProvider.Remove("GetAllFileByPolicyId_" + ObjPolicyFile.PolicyID);
                        }
                    }
                }


                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string error = string.Empty;
                foreach (var codes in ex.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        codes.Entry.Entity.GetType().Name, codes.Entry.State);
                    foreach (var ve in codes.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }

                }
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/addPolicyDocument", ex.StackTrace.ToString(), ex.Message.ToString(), error);
                throw ex;

            }
            catch (Exception ex)
            {
                // Unlike the validation branch, this logs a fixed description rather than
                // per-property details.
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/addPolicyDocument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at add Policy Dcoument");
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when a PolicyFile row has exactly this ExportFilePath. It first loads a row
        /// through GetBy and then queries again by that row's path, so the result is true only when
        /// both lookups find a row. Exceptions are neither caught nor logged here.
        /// </summary>
        public bool isPolicyFileExists(string policyFilePath)
        {
            bool isFile = false;
            var fileData = GetBy(qf => qf.ExportFilePath == policyFilePath);

            if (fileData != null)
            {
                var retriveFileData = dataContext.PolicyFiles.Where(qf => qf.ExportFilePath == fileData.ExportFilePath).FirstOrDefault();

                if (retriveFileData == null)
                {
                    isFile = false;
                }
                else
                {
                    isFile = true;
                }
            }

            return isFile;
        }

        /// <summary>
        /// Picks how to find the policy from KeyField, resolves it to a PolicyID, writes that ID
        /// into requestfileModel.KeyValue and delegates to AddPolicyFileWebservice. Every outcome,
        /// exceptions included, comes back as a response object; only the two exception branches
        /// write a web-service log entry.
        /// </summary>
        public ResponseFileWebserviceModel AddNewFileForWebserviceByPolicy(RequestFileModel requestfileModel, int UserId)
        {
            ResponseFileWebserviceModel ObjResponseFileWebserviceModel = new ResponseFileWebserviceModel();
            ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
            try
            {
                // KeyField is matched by lower-cased substring, so "PolicyID" and "ParentPolicyId"
                // both take this branch. The tests run in this order, so a KeyField containing
                // "policyid" is never checked against the other two names. A null KeyField throws
                // and ends in the generic catch.
                if (requestfileModel.KeyField.ToLower().Contains("policyid"))
                {
                    // A non-numeric KeyValue throws FormatException here and is reported through
                    // the generic catch with ErrorType "System"; a null KeyValue converts to 0.
                    var Policyid = Convert.ToInt32(requestfileModel.KeyValue);
                    bool IsExistpolicyid = IsExistPolicyIdByPolicy(Policyid);
                    if (IsExistpolicyid == true)
                    {
                        // KeyValue already holds the policy ID in this branch, which is the form
                        // AddPolicyFileWebservice parses.
                        ObjResponseFileWebserviceModel = AddPolicyFileWebservice(requestfileModel, UserId);
                        return ObjResponseFileWebserviceModel;
                    }
                    else
                    {
                        ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                        ObjResponseFileWebserviceModel.CustomMessage = "This PolicyId is not available in the database.";
                        ObjResponseFileWebserviceModel.SystemMessage = "";
                        ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                        ObjResponseFileWebserviceModel.ErrorType = "Custom";
                        return ObjResponseFileWebserviceModel;
                    }

                }
                else if (requestfileModel.KeyField.ToLower().Contains("externalreference"))
                {
                    // Blank or missing values get a "required" message instead of a lookup.
                    if (requestfileModel.KeyValue != null && !string.IsNullOrWhiteSpace(requestfileModel.KeyValue))
                    {
                        bool IsExistexternalreference = IsExistExternalReferenceByPolicy(requestfileModel.KeyValue);
                        if (IsExistexternalreference == true)
                        {
                            // If several policies share the reference, FirstOrDefault takes one of
                            // them; 0 means none was found.
                            var Policyid = dataContext.Policies.Where(u => u.ExternalReference == requestfileModel.KeyValue).Select(r => r.PolicyID).FirstOrDefault();
                            if (Policyid != 0)
                            {
                                // Rewrites the caller's request so AddPolicyFileWebservice, which
                                // reads KeyValue as a policy ID, gets the resolved ID; the
                                // caller's object stays changed after return.
                                requestfileModel.KeyValue = Convert.ToString(Policyid);
                                ObjResponseFileWebserviceModel = AddPolicyFileWebservice(requestfileModel, UserId);
                                return ObjResponseFileWebserviceModel;
                            }
                            else
                            {
                                ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                                ObjResponseFileWebserviceModel.CustomMessage = "This externalreference related PolicyId is not available in the database.";
                                ObjResponseFileWebserviceModel.SystemMessage = "";
                                ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                                ObjResponseFileWebserviceModel.ErrorType = "Custom";
                                return ObjResponseFileWebserviceModel;
                            }
                        }
                        else
                        {
                            ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                            ObjResponseFileWebserviceModel.CustomMessage = "This externalreference related PolicyId is not available in the database.";
                            ObjResponseFileWebserviceModel.SystemMessage = "";
                            ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                            ObjResponseFileWebserviceModel.ErrorType = "Custom";
                            return ObjResponseFileWebserviceModel;
                        }
                    }
                    else
                    {
                        ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                        ObjResponseFileWebserviceModel.CustomMessage = "The field 'KeyValue' is required.";
                        ObjResponseFileWebserviceModel.SystemMessage = "";
                        ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                        ObjResponseFileWebserviceModel.ErrorType = "Custom";
                        return ObjResponseFileWebserviceModel;
                    }
                }
                else if (requestfileModel.KeyField.ToLower().Contains("relationid"))
                {
                    // The existence check parses KeyValue itself, so a non-numeric value is logged
                    // there, rethrown and then turned into a "System" response by the generic
                    // catch below.
                    bool IsExistRelationid = IsExistRelationIdByPolicy(requestfileModel.KeyValue);
                    if (IsExistRelationid == true)
                    {
                        int relationid = Convert.ToInt32(requestfileModel.KeyValue);
                        var Policyid = dataContext.Policies.Where(u => u.RelationID == relationid).Select(r => r.PolicyID).FirstOrDefault();
                        if (Policyid != 0)
                        {
                            // Same rewrite as the external-reference branch: the relation ID in
                            // KeyValue is replaced by the resolved policy ID.
                            requestfileModel.KeyValue = Convert.ToString(Policyid);
                            ObjResponseFileWebserviceModel = AddPolicyFileWebservice(requestfileModel, UserId);
                            return ObjResponseFileWebserviceModel;
                        }
                        else
                        {
                            ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                            ObjResponseFileWebserviceModel.CustomMessage = "This relationId related PolicyId is not available in the database.";
                            ObjResponseFileWebserviceModel.SystemMessage = "";
                            ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                            ObjResponseFileWebserviceModel.ErrorType = "Custom";
                            return ObjResponseFileWebserviceModel;
                        }
                    }
                    else
                    {
                        ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                        ObjResponseFileWebserviceModel.CustomMessage = "This relationId related PolicyId is not available in the database.";
                        ObjResponseFileWebserviceModel.SystemMessage = "";
                        ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                        ObjResponseFileWebserviceModel.ErrorType = "Custom";
                        return ObjResponseFileWebserviceModel;
                    }
                }
                else
                {
                    // A KeyField matching none of the three names is rejected without touching the
                    // database.
                    ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                    ObjResponseFileWebserviceModel.CustomMessage = "The keyfield doed not match available list.";
                    ObjResponseFileWebserviceModel.SystemMessage = "";
                    ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                    ObjResponseFileWebserviceModel.ErrorType = "Custom";
                    return ObjResponseFileWebserviceModel;
                }
                return ObjResponseFileWebserviceModel;
            }
            catch (DbEntityValidationException ex)
            {
                // Collects the validation errors into the text returned as CustomMessage, with the
                // exception message as SystemMessage.
                string error = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                ObjResponseFileWebserviceModel.CustomMessage = error;
                ObjResponseFileWebserviceModel.SystemMessage = ex.Message.ToString();
                ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                ObjResponseFileWebserviceModel.ErrorType = "System";

                // Logged with the caller's email and the client IP from CommanHelper so the
                // failure can be traced per request.
                ObjErrorLogHandling.SaveWebServiceLog(requestfileModel.EmailAddress, ObjResponseFileWebserviceModel.CustomMessage, ObjResponseFileWebserviceModel.SystemMessage, ObjResponseFileWebserviceModel.ActionName, CommanHelper.GetIPAddress(), ObjResponseFileWebserviceModel.ErrorType);
                return ObjResponseFileWebserviceModel;
            }
            catch (Exception ex)
            {
                // Any other exception becomes a fixed CustomMessage plus the raw exception
                // message; nothing is rethrown.
                ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                ObjResponseFileWebserviceModel.CustomMessage = "Error generating at Add Policy File Web service.";
                ObjResponseFileWebserviceModel.SystemMessage = ex.Message.ToString();
                ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewFileForWebserviceByPolicy";
                ObjResponseFileWebserviceModel.ErrorType = "System";
                ObjErrorLogHandling.SaveWebServiceLog(requestfileModel.EmailAddress, ObjResponseFileWebserviceModel.CustomMessage, ObjResponseFileWebserviceModel.SystemMessage, ObjResponseFileWebserviceModel.ActionName, CommanHelper.GetIPAddress(), ObjResponseFileWebserviceModel.ErrorType);
                return ObjResponseFileWebserviceModel;
            }
        }

        /// <summary>
        /// Returns true when at least one policy has this RelationID. The string is parsed here, so
        /// a null value is looked up as 0 and a non-numeric one throws after being logged.
        /// </summary>
        public bool IsExistRelationIdByPolicy(string relationId)
        {
            try
            {
                int RelationID = Convert.ToInt32(relationId);
                // Loads the matching policies and counts them in memory; only the count is used.
                List<Policy> Policylist = dataContext.Policies.Where(u => u.RelationID == RelationID).ToList();
                if (Policylist.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/IsExistRelationIdByPolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistRelationIdByPolicy");
                throw ex;
            }
        }

        /// <summary>
        /// Same existence test keyed on PolicyID, used before a direct policy ID is accepted in the
        /// web-service path.
        /// </summary>
        public bool IsExistPolicyIdByPolicy(int policyid)
        {
            try
            {
                List<Policy> Policylist = dataContext.Policies.Where(u => u.PolicyID == policyid).ToList();
                if (Policylist.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/IsExistPolicyIdByPolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistPolicyIdByPolicy");
                throw ex;
            }
        }

        /// <summary>
        /// Exact-match existence test on ExternalReference, evaluated by the database query.
        /// </summary>
        public bool IsExistExternalReferenceByPolicy(string externalReference)
        {
            try
            {
                List<Policy> Policylist = dataContext.Policies.Where(u => u.ExternalReference == externalReference).ToList();
                if (Policylist.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/IsExistExternalReferenceByPolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistPolicyIdByPolicy");
                throw ex;
            }
        }

        /// <summary>
        /// Validates an upload already resolved to a policy, writes the decoded file to disk,
        /// inserts the PolicyFile row and clears that policy's cached list. Checks run in a fixed
        /// order and the first failure returns a "Custom" response: FileType, DocumentName,
        /// FileData, file-name shape, then uniqueness. requestfileModel.KeyValue must already hold
        /// a numeric policy ID.
        /// </summary>
        public ResponseFileWebserviceModel AddPolicyFileWebservice(RequestFileModel requestfileModel, int UserId)
        {
            ResponseFileWebserviceModel ObjResponseFileWebserviceModel = new ResponseFileWebserviceModel();
            ErrorLogHandling ObjErrorlogHandling = new ErrorLogHandling();
            try
            {
                bool IsUnc = false;
                // A non-empty ExportFilePath in the request is used as given; otherwise the active
                // "UNC Policy File WebService" system constraint supplies the folder.
                if (requestfileModel.ExportFilePath != null && requestfileModel.ExportFilePath != "")
                {
                    IsUnc = true;
                }
                else
                {
                    var retriveDefaultUNCPath = dataContext.SystemConstraints.Where(u => u.SystemConstraintType == "UNC Path" && u.IsActive == true && u.SystemConstraintName == "UNC Policy File WebService" && u.KeyField == "UNC").FirstOrDefault();
                    if (retriveDefaultUNCPath == null)
                    {
                        ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                        ObjResponseFileWebserviceModel.CustomMessage = "System contraint is not exists in database.";
                        ObjResponseFileWebserviceModel.SystemMessage = "";
                        ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                        ObjResponseFileWebserviceModel.ErrorType = "Custom";
                        return ObjResponseFileWebserviceModel;
                    }
                    else
                    {
                        // Overwrites the caller's ExportFilePath so the directory check, file
                        // write and stored path below all use the configured folder.
                        requestfileModel.ExportFilePath = retriveDefaultUNCPath.KeyValue.ToString();
                        IsUnc = true;
                    }
                }


                if (IsUnc == true)
                {
                    if (requestfileModel.FileType != null && requestfileModel.FileType != "")
                    {
                        if (requestfileModel.DocumentName != null && requestfileModel.DocumentName != "")
                        {
                            if (requestfileModel.FileData != null && requestfileModel.FileData != "")
                            {
                               
                                // Rejects names with directory parts or invalid characters, so the
                                // name is a single file name before it is appended to
                                // ExportFilePath.
                                if (!IsPlainFileName(requestfileModel.DocumentName))
                                {
                                    ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                                    ObjResponseFileWebserviceModel.CustomMessage = "The field 'DocumentName' is not a valid file name.";
                                    ObjResponseFileWebserviceModel.SystemMessage = "";
                                    ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                                    ObjResponseFileWebserviceModel.ErrorType = "Custom";
                                    return ObjResponseFileWebserviceModel;
                                }

                                // Uniqueness is checked on DocumentName across all policies, not
                                // just this one, so a name already stored under any policy is
                                // refused.
                                bool isDocumentFileNameExists = IsDocumentFileNameExists(requestfileModel.DocumentName);
                                if (isDocumentFileNameExists == false)
                                {
                                    // Creates the folder, with any missing parent folders, on
                                    // first use.
                                    if (!Directory.Exists(requestfileModel.ExportFilePath))
                                    {
                                        Directory.CreateDirectory(requestfileModel.ExportFilePath);
                                    }

                                   
                                    // Concatenation again, so ExportFilePath needs a trailing
                                    // separator: "D:\Files\" + "a.pdf" gives "D:\Files\a.pdf".
                                    var path = requestfileModel.ExportFilePath + requestfileModel.DocumentName;
                                    // Invalid Base64 throws FormatException before anything is
                                    // written. The file is written before the row is added, so if
                                    // a later step throws, the file stays on disk without a row;
                                    // an existing file at this path is overwritten.
                                    File.WriteAllBytes(path, Convert.FromBase64String(requestfileModel.FileData));

                                    PolicyFile objPolicyFile = new PolicyFile();
                                    // Parsed from KeyValue, which the calling method has set to a
                                    // policy ID.
                                    objPolicyFile.PolicyID = Convert.ToInt32(requestfileModel.KeyValue);
                                    objPolicyFile.ExportFilePath = requestfileModel.ExportFilePath + requestfileModel.DocumentName;
                                    objPolicyFile.FileType = requestfileModel.FileType;
                                    // A CreatedUser of 0 in the request counts as not supplied and
                                    // falls back to the UserId argument.
                                    if (requestfileModel.CreatedUser != 0)
                                    {
                                        objPolicyFile.CreatedUser = requestfileModel.CreatedUser;
                                    }
                                    else
                                    {
                                        objPolicyFile.CreatedUser = UserId;
                                    }
                                    objPolicyFile.UpdatedUser = null;
                                    // CreatedAt arrives as text and is parsed by
                                    // Convert.ToDateTime with the current culture; an unparsable
                                    // value throws after the file was written and ends in the
                                    // generic catch.
                                    if (requestfileModel.CreatedAt != null && requestfileModel.CreatedAt != "")
                                    {
                                        objPolicyFile.CreatedAt = Convert.ToDateTime(requestfileModel.CreatedAt);
                                    }
                                    else
                                    {
                                        objPolicyFile.CreatedAt = DateTime.Now;
                                    }


                                    objPolicyFile.DocumentName = requestfileModel.DocumentName;
                                    AddNew(objPolicyFile);

                                    // Invalidates this policy's cached list so
                                    // GetAllFileByPolicyId picks up the new row.
                                    cacheProvider.Remove("GetAllFileByPolicyId_" + objPolicyFile.PolicyID);


                                    // FileID is read after AddNew, so it carries the ID the base
                                    // class leaves on the entity; an empty ErrorType marks
                                    // success.
                                    ObjResponseFileWebserviceModel.FileID = objPolicyFile.PolicyFileID;
                                    ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                                    ObjResponseFileWebserviceModel.CustomMessage = "The File was added successfully.";
                                    ObjResponseFileWebserviceModel.SystemMessage = "";
                                    ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                                    ObjResponseFileWebserviceModel.ErrorType = "";
                                    return ObjResponseFileWebserviceModel;
                                }
                                else
                                {
                                    ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                                    ObjResponseFileWebserviceModel.CustomMessage = "The DocumentName Already Exist.";
                                    ObjResponseFileWebserviceModel.SystemMessage = "";
                                    ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                                    ObjResponseFileWebserviceModel.ErrorType = "Custom";
                                    return ObjResponseFileWebserviceModel;
                                }

                            }
                            else
                            {
                                ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                                ObjResponseFileWebserviceModel.CustomMessage = "The field 'FileData' is required.";
                                ObjResponseFileWebserviceModel.SystemMessage = "";
                                ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                                ObjResponseFileWebserviceModel.ErrorType = "Custom";
                                return ObjResponseFileWebserviceModel;
                            }

                        }
                        else
                        {
                            ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                            ObjResponseFileWebserviceModel.CustomMessage = "The field 'DocumentName' is required.";
                            ObjResponseFileWebserviceModel.SystemMessage = "";
                            ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                            ObjResponseFileWebserviceModel.ErrorType = "Custom";
                            return ObjResponseFileWebserviceModel;
                        }

                    }
                    else
                    {
                        ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                        ObjResponseFileWebserviceModel.CustomMessage = "The field 'FileType' is required.";
                        ObjResponseFileWebserviceModel.SystemMessage = "";
                        ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                        ObjResponseFileWebserviceModel.ErrorType = "Custom";
                        return ObjResponseFileWebserviceModel;
                    }

                }
                else
                {
                    ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                    ObjResponseFileWebserviceModel.CustomMessage = "An ExportFilePath Not available In System Constraint.";
                    ObjResponseFileWebserviceModel.SystemMessage = "";
                    ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                    ObjResponseFileWebserviceModel.ErrorType = "Custom";
                    return ObjResponseFileWebserviceModel;
                }
            }
            catch (DbEntityValidationException ex)
            {
                // Validation errors go back to the caller in the response; the catches in this
                // method do not write a log entry.
                string error = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                ObjResponseFileWebserviceModel.CustomMessage = error;
                ObjResponseFileWebserviceModel.SystemMessage = ex.Message.ToString();
                ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddNewLeadFileForWebservice";
                ObjResponseFileWebserviceModel.ErrorType = "System";
                return ObjResponseFileWebserviceModel;
            }
            catch (Exception ex)
            {
                // Also covers disk errors from creating the directory or writing the file.
                ObjResponseFileWebserviceModel.EmailAddress = requestfileModel.EmailAddress;
                ObjResponseFileWebserviceModel.CustomMessage = "Error generating at Add Policy File Web service.";
                ObjResponseFileWebserviceModel.SystemMessage = ex.Message.ToString();
                ObjResponseFileWebserviceModel.ActionName = "PolicyFileRepository/AddPolicyFileWebservice";
                ObjResponseFileWebserviceModel.ErrorType = "System";
                return ObjResponseFileWebserviceModel;
            }
        }

        /// <summary>
        /// Returns true only when an active "UNC Policy File WebService" constraint with key field
        /// "UNC" has exactly this KeyValue, using the same filter as the default-folder lookup plus
        /// the path match.
        /// </summary>
        public bool IsExportFilePathExists(string exportfilePath)
        {
            try
            {
                List<SystemConstraint> Systemconslist = dataContext.SystemConstraints.Where(u => u.SystemConstraintType == "UNC Path" && u.IsActive == true && u.SystemConstraintName == "UNC Policy File WebService" && u.KeyField == "UNC" && u.KeyValue == exportfilePath).ToList();
                if (Systemconslist.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/IsDocumentFileNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsDocumentFileNameExists");
                throw ex;
            }
        }

        /// <summary>
        /// Accepts only a bare file name: blank, "." and ".." are refused, as is any character the
        /// platform forbids in file names, and the last test refuses any string that
        /// Path.GetFileName would shorten. Example: "policy.pdf" passes, while "sub\policy.pdf"
        /// fails.
        /// </summary>
        internal static bool IsPlainFileName(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName) || fileName == "." || fileName == "..")
                return false;
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                return false;
            return fileName == Path.GetFileName(fileName);
        }

        /// <summary>
        /// Returns true when any PolicyFile row, for any policy, already has this exact
        /// DocumentName.
        /// </summary>
        public bool IsDocumentFileNameExists(string documentfileName)
        {
            try
            {
                List<PolicyFile> Policyfilelist = dataContext.PolicyFiles.Where(u => u.DocumentName == documentfileName).ToList();
                if (Policyfilelist.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling ObjErrorLogHandling = new ErrorLogHandling();
                ObjErrorLogHandling.SaveError("", "System", "PolicyFileRepository/IsDocumentFileNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsDocumentFileNameExists");
                throw ex;
            }
        }
    }
}
