/*
 * Reads, creates, updates and deletes quote file records through the data context inherited from
 * BaseRepository, and stores files uploaded through a web service on disk. The file list for one
 * quote is cached under the key "GetAllFileByQuoteId_<quoteId>", and each method here that adds,
 * updates or deletes a record removes that key so the next GetAllFileByQuoteId call reads the
 * database again. The web-service path starts in AddNewFileForWebserviceByQuote, which resolves a
 * quote from a quote id, external reference or relation id and rewrites KeyValue to that quote id.
 * It then hands over to AddQuoteFileWebservice, which validates the request, writes the Base64
 * file content and inserts the record. Most methods log failures through ErrorLogHandling and
 * rethrow, while the web-service methods report failures inside a ResponseFileWebserviceModel.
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
using System.Linq;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Quote File Repository
    /// </summary>
    public class QuoteFileRepository : BaseRepository<QuoteFile, CalvoVioDBContext>, IQuoteFileRepository
    {
        /// <summary>
        /// Set the cache provider
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// GET the File By Quote FileID
        /// </summary>
        /// <param name="quoteFileId">quoteFileId</param>
        /// <returns>QuoteFileModel</returns>
        public QuoteFileModel GetFileByQuoteFileID(int quoteFileId)
        {
            try
            {
                QuoteFileModel data = new QuoteFileModel();
                // The projection into QuoteFileModel runs inside the query, and FirstOrDefault
                // replaces the empty model created above with null when no row has this
                // QuoteFileID, so callers must handle a null result.
                data = dataContext.QuoteFiles.Where(filedata => filedata.QuoteFileID == quoteFileId).Select(filedata =>
                new QuoteFileModel
                {
                    QuoteFileID = filedata.QuoteFileID,
                    QuoteID = filedata.QuoteID,
                    ExportFilePath = filedata.ExportFilePath,
                    FileType = filedata.FileType,
                    CreatedUser = filedata.CreatedUser,
                    UpdatedUser = filedata.UpdatedUser,
                    CreatedAt = filedata.CreatedAt,
                    UpdatedAt = filedata.UpdatedAt,
                    ExportFileNo = filedata.ExportFileNo,
                    DocumentName = filedata.DocumentName
                }).FirstOrDefault();
                return data;
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                // The error is logged with its stack trace and message before being rethrown, so
                // callers still see the failure.
                handling.SaveError("", "System", "QuoteFileRepository/GetFileByQuoteFileID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get File By Quote File ID");
                throw ex;
            }
        }

        /// <summary>
        /// Get All Files By Quote Id
        /// </summary>
        /// <param name="quoteId">quoteId</param>
        /// <returns>QuoteFileModel</returns>
        public IList<QuoteFileModel> GetAllFileByQuoteId(int quoteId)
        {
            try
            {
                List<QuoteFileModel> data = new List<QuoteFileModel>();
                var cacheKey = "";
                // For quoteId 42 the key is "GetAllFileByQuoteId_42"; the write methods below
                // rebuild this same string to invalidate it.
                cacheKey = "GetAllFileByQuoteId" + "_" + quoteId;

                //Disable Cache
                Boolean isDisableCache = CommanMethods.IsDisableCache();
                // The DisableCacheByKey setting is later searched as plain text for the key
                // prefix, so it can list several prefixes in one value.
                String disableCacheKeyList = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                //Disable Cache

                if (cacheProvider.IsSet(cacheKey))
                {
                    // A cache hit returns the stored list object directly; the cast relies on the
                    // Set call below having stored a List<QuoteFileModel> under this key.
                    data = (List<QuoteFileModel>)cacheProvider.Get(cacheKey);
                }
                else
                {
                    // On a cache miss all files of the quote are loaded and sorted newest first by
                    // CreatedAt; an unknown quote yields an empty list, which is cached like any
                    // other result.
                    data = dataContext.QuoteFiles.Where(filedata => filedata.QuoteID == quoteId).Select(filedata =>
                   new QuoteFileModel
                   {
                       QuoteFileID = filedata.QuoteFileID,
                       QuoteID = filedata.QuoteID,
                       ExportFilePath = filedata.ExportFilePath,
                       FileType = filedata.FileType,
                       CreatedUser = filedata.CreatedUser,
                       UpdatedUser = filedata.UpdatedUser,
                       CreatedAt = filedata.CreatedAt,
                       UpdatedAt = filedata.UpdatedAt,
                       ExportFileNo = filedata.ExportFileNo,
                       DocumentName = filedata.DocumentName
                   }).OrderByDescending(filedata => filedata.CreatedAt).ToList();

                    // Caching is skipped entirely when the global disable flag is set; the
                    // database result is still returned.
                    if (!isDisableCache)//Disable Cache
                    {
                        // Splitting "GetAllFileByQuoteId_42" on '_' gives "GetAllFileByQuoteId" as
                        // the first part, so Key becomes "GetAllFileByQuoteId_", the prefix
                        // without the quote id.
                        string[] arrayCacheKey = cacheKey.Split('_');
                        string Key = arrayCacheKey[0].ToString() + "_";

                        // The check is a case-insensitive substring match, so the result is not
                        // cached whenever the configured setting contains "getallfilebyquoteid_"
                        // anywhere in its text.
                        if (!disableCacheKeyList.ToLower().Contains(Key.ToLower()))
                        {
                            // The result is stored with a lifetime value of 1440 and stays until
                            // it expires or a write method removes the key.
                            cacheProvider.Set(cacheKey, data, 1440);
                        }
                    }//Disable Cache
                }
                return data;
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/GetAllFileByQuoteId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All File By Quote Id");
                throw ex;
            }
        }

        /// <summary>
        /// Add QuoteFile
        /// </summary>
        /// <param name="quoteFileModel">quoteFileModel</param>
        /// <returns></returns>
        public int AddNewQuoteFile(QuoteFileModel quoteFileModel)
        {
            try
            {
                // Fields are copied from the model, but CreatedAt is always set to the current
                // time and the model's CreatedAt and UpdatedAt are not used.
                QuoteFile quoteFile = new QuoteFile();
                quoteFile.QuoteFileID = quoteFileModel.QuoteFileID;
                quoteFile.QuoteID = quoteFileModel.QuoteID;
                quoteFile.ExportFilePath = quoteFileModel.ExportFilePath;
                quoteFile.FileType = quoteFileModel.FileType;
                quoteFile.CreatedUser = quoteFileModel.CreatedUser;
                quoteFile.UpdatedUser = quoteFileModel.UpdatedUser;
                quoteFile.CreatedAt = DateTime.Now;
                quoteFile.ExportFileNo = quoteFileModel.ExportFileNo;
                quoteFile.DocumentName = quoteFileModel.DocumentName;

                // The id returned below is whatever QuoteFileID the entity holds after AddNew has
                // run.
                this.AddNew(quoteFile);

                //Clear Cache
                String cacheKey = "GetAllFileByQuoteId" + "_" + quoteFile.QuoteID;
                // Removes the cached list for this quote so the new file shows up in the next
                // GetAllFileByQuoteId call.
                cacheProvider.Remove(cacheKey);
                //Clear Cache
                return quoteFile.QuoteFileID;
            }
            catch (DbEntityValidationException ex)
            {
                string errMSg = string.Empty;
                // Builds a readable message from the validation result: a header naming the entity
                // type and its state, followed by one "- Property / Error" line for each failed
                // property.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errMSg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errMSg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/AddNewQuoteFile", ex.StackTrace.ToString(), ex.Message.ToString(), errMSg);
                throw ex;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Delete QuoteFile
        /// </summary>
        /// <param name="quoteFileModel">quoteFileModel</param>
        /// <returns></returns>
        public bool DeleteQuoteFile(QuoteFileModel quoteFileModel)
        {
            try
            {
                // GetBy comes from the base repository; when no record has this id nothing is
                // deleted, and the method still returns true.
                var quoteFile = this.GetBy(wf => wf.QuoteFileID == quoteFileModel.QuoteFileID);
                if (quoteFile != null)
                {
                    this.Delete(quoteFile);

                    //Clear Cache
                    String cacheKey = "GetAllFileByQuoteId" + "_" + quoteFileModel.QuoteID;
                    cacheProvider.Remove(cacheKey);
                    //Clear Cache
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/DeleteQuoteFile", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Quote File");
                throw ex;
            }
        }

        /// <summary>
        /// Add Quote Document
        /// </summary>
        /// <param name="documentModel">documentModel</param>
        /// <returns>bool</returns>
        public bool addQuoteDcoument(IList<DocumentModel> documentModel)
        {
            try
            {
                foreach (var docfile in documentModel)
                {
                    // Path and file name are joined by plain concatenation, so DocumentPath must
                    // end with a separator; for example "D:\Docs\" + "a.pdf" gives
                    // "D:\Docs\a.pdf".
                    string epath = docfile.DocumentPath + docfile.FileName;
                    var extension = System.IO.Path.GetExtension(epath);
                    // The stored display name is the document name plus the extension of the
                    // actual file; for example, DocumentName "Offer" and FileName "x.pdf" give
                    // "Offer.pdf".
                    string fileName = docfile.DocumentName + extension;
                    // A record is matched by quote and full path, so sending the same document
                    // path again updates the existing row instead of inserting a duplicate.
                    QuoteFile qfile = dataContext.QuoteFiles.Where(i => i.QuoteID == docfile.QuoteID && i.ExportFilePath == epath).FirstOrDefault();
                    if (qfile == null)
                    {
                        QuoteFile qFile = new QuoteFile();
                        qFile.QuoteID = docfile.QuoteID;
                        qFile.ExportFilePath = docfile.DocumentPath + docfile.FileName;
                        qFile.FileType = "Document Type";
                        // The creating user comes from the current session instead of from the
                        // document model.
                        qFile.CreatedUser = SessionHelper.UserID;
                        qFile.CreatedAt = DateTime.Now;
                        qFile.ExportFileNo = "";
                        qFile.DocumentName = fileName;
                        this.AddNew(qFile);

                        //Clear Cache
                        String cacheKey = "GetAllFileByQuoteId" + "_" + qFile.QuoteID;
                        cacheProvider.Remove(cacheKey);
                        //Clear Cache

                    }
                    else
                    {
                        // Re-assigns the same QuoteID and path that the row was matched on, then
                        // refreshes type, name, updater and update time.
                        qfile.QuoteID = docfile.QuoteID;
                        qfile.ExportFilePath = docfile.DocumentPath + docfile.FileName;
                        qfile.FileType = "Document Type";
                        qfile.UpdatedUser = SessionHelper.UserID;
                        qfile.UpdatedAt = DateTime.Now;
                        qfile.ExportFileNo = "";
                        qfile.DocumentName = fileName;

                        this.Update(qfile);

                        //Clear Cache
                        String cacheKey = "GetAllFileByQuoteId" + "_" + qfile.QuoteID;
                        cacheProvider.Remove(cacheKey);
                        //Clear Cache
                    }
                }
                // Also returns true for an empty list, in which case nothing is written and no
                // cache entry is touched.
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string errMSg = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errMSg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errMSg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/addQuoteDcoument", ex.StackTrace.ToString(), ex.Message.ToString(), errMSg);
                throw ex;
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/addQuoteDcoument", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at add Quote Dcoument");
                throw ex;
            }
        }

        /// <summary>
        /// Is exists quote file
        /// </summary>
        /// <param name="quoteFilePath">quoteFilePath</param>
        /// <returns>bool</returns>
        public bool isQuoteFileExists(string quoteFilePath)
        {
            // There is no try block here, so database errors propagate to the caller without being
            // logged.
            var fileData = GetBy(qf => qf.ExportFilePath == quoteFilePath);
            bool exists = false;
            if (fileData != null)
            {
                // The result is true only when a QuoteFile whose ExportFilePath equals the given
                // path exists; otherwise it stays false.
                QuoteFile quoteFile = dataContext.QuoteFiles.Where(qf => qf.ExportFilePath == fileData.ExportFilePath).FirstOrDefault();
                //If Quote File is not there, not exists
                if (quoteFile == null)
                {
                    exists = false;
                }
                else
                {
                    exists = true;
                }
            }
            return exists;
        }

        /// <summary>
        /// Get All Quote Version File By QuoteId and QuoteVersionName
        /// </summary>
        /// <param name="quoteId">quoteId</param>
        /// <param name="quoteVersionName">quoteVersionName</param>
        /// <returns>QuoteFileModel</returns>
        public IList<QuoteFileModel> GetAllQuoteVersionFileByQuoteIdAndQuoteVersionName(int quoteId, string quoteVersionName)
        {
            // Runs the stored procedure with quoteId bound to @p0 and quoteVersionName bound to
            // @p1; this result is neither cached nor wrapped in error logging.
            var Files = dataContext.GetQuoteFilesDatas.SqlQuery("dbo.GetAllQuoteFileByQuoteIDAndQuoteVersionName @p0,@p1", quoteId, quoteVersionName);

            // The rows are mapped into QuoteFileModel objects and sorted newest first by CreatedAt
            // after they come back from the procedure.
            List<QuoteFileModel> data = Files.Select(filedata =>
                    new QuoteFileModel
                    {
                        QuoteFileID = filedata.QuoteFileID,
                        QuoteID = filedata.QuoteID,
                        ExportFilePath = filedata.ExportFilePath,
                        FileType = filedata.FileType,
                        CreatedUser = filedata.CreatedUser,
                        UpdatedUser = filedata.UpdatedUser,
                        CreatedAt = filedata.CreatedAt,
                        UpdatedAt = filedata.UpdatedAt,
                        ExportFileNo = filedata.ExportFileNo,
                        DocumentName = filedata.DocumentName
                    }).OrderByDescending(filedata => filedata.CreatedAt).ToList();
            return data;
        }

        /// <summary>
        /// Update Quote File
        /// </summary>
        /// <param name="quoteFileId">quoteFileId</param>
        /// <param name="exportFilePath">exportFilePath</param>
        /// <returns></returns>
        public bool UpdateQuoteFile(int quoteFileId, string exportFilePath)
        {
            try
            {
                // The record is loaded by id, and only its ExportFilePath is changed afterwards.
                QuoteFile qFile = dataContext.QuoteFiles.Where(q => q.QuoteFileID == quoteFileId).FirstOrDefault();
                qFile.QuoteFileID = quoteFileId;
                // The argument is appended to a fixed video-player URL prefix, so callers pass
                // only the video identifier and the stored path becomes a full URL instead of a
                // file location.
                qFile.ExportFilePath = "https://player.vimeo.com/video/" + exportFilePath;

                this.Update(qFile);

                //Clear Cache
                String cacheKey = "GetAllFileByQuoteId" + "_" + qFile.QuoteID;
                // Invalidation uses the QuoteID of the loaded record, so the cached list of the
                // quote that owns the file is cleared.
                cacheProvider.Remove(cacheKey);
                //Clear Cache
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string errMSg = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errMSg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errMSg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/UpdateQuoteFile", ex.StackTrace.ToString(), ex.Message.ToString(), errMSg);
                // Unlike the other write methods, a validation failure here is logged and reported
                // as false instead of being thrown; other exceptions are still rethrown.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method is used To Add New File
        /// </summary>
        /// <param name="requestfileModel">requestfileModel</param>
        /// <param name="UserId">UserId</param>
        /// <returns>ResponseFileWebserviceModel</returns>
        public ResponseFileWebserviceModel AddNewFileForWebserviceByQuote(RequestFileModel requestfileModel, Int32 UserId)
        {
            // The response object is created before the try block so that both catch handlers can
            // fill it in and return it instead of throwing.
            ResponseFileWebserviceModel output = new ResponseFileWebserviceModel();
            ErrorLogHandling errorLog = new ErrorLogHandling();
            try
            {

                // KeyField is lower-cased and matched by substring, and the branches are tested in
                // order, so any KeyField containing "quoteid" takes this branch even if it also
                // contains another key name; a null KeyField ends in the general catch below.
                if (requestfileModel.KeyField.ToLower().Contains("quoteid"))
                {
                    // A non-numeric KeyValue throws a FormatException here, which the general
                    // catch reports as a System error; a null KeyValue converts to 0.
                    int quoteid = Convert.ToInt32(requestfileModel.KeyValue);
                    bool checkexistquoteId = IsExistQuoteIdByQuote(quoteid);

                    if (checkexistquoteId)
                    {
                        // Only this branch passes KeyValue on unchanged, because it already holds
                        // the quote id that AddQuoteFileWebservice parses.
                        output = AddQuoteFileWebservice(requestfileModel, UserId);
                        return output;
                    }
                    else
                    {
                        // Lookup failures are returned with ErrorType "Custom" and are not written
                        // to the web-service log; only exceptions are logged by the catch blocks.
                        output.EmailAddress = requestfileModel.EmailAddress;
                        output.CustomMessage = "This QuoteId is not available in the database.";
                        output.SystemMessage = "";
                        output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                        output.ErrorType = "Custom";

                        return output;
                    }
                }
                else if (requestfileModel.KeyField.ToLower().Contains("externalreference"))
                {
                    // An external reference must be non-blank; whitespace-only values are rejected
                    // with the "KeyValue is required" message.
                    if (requestfileModel.KeyValue != null && !string.IsNullOrWhiteSpace(requestfileModel.KeyValue))
                    {
                        bool checkexternalReference = IsExistExternalReferenceByQuote(requestfileModel.KeyValue);

                        if (checkexternalReference)
                        {
                            string externalreference = requestfileModel.KeyValue;

                            // Projecting to an int makes FirstOrDefault return 0 when no quote
                            // matches, which is why 0 is treated as not found below; when several
                            // quotes share the reference, the first one returned is used.
                            int quoteid = dataContext.Quotes.Where(u => u.ExternalReference == externalreference).Select(r => r.QuoteID).FirstOrDefault();

                            if (quoteid != 0)
                            {
                                // KeyValue is overwritten with the resolved quote id because
                                // AddQuoteFileWebservice reads the quote id from KeyValue; the
                                // caller's request object is changed as a side effect.
                                requestfileModel.KeyValue = Convert.ToString(quoteid);

                                output = AddQuoteFileWebservice(requestfileModel, UserId);
                                return output;
                            }
                            else
                            {
                                output.EmailAddress = requestfileModel.EmailAddress;
                                output.CustomMessage = "This externalreference related QuoteId is not available in the database.";
                                output.SystemMessage = "";
                                output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                                output.ErrorType = "Custom";

                                return output;
                            }
                        }
                        else
                        {
                            output.EmailAddress = requestfileModel.EmailAddress;
                            output.CustomMessage = "This externalreference related QuoteId is not available in the database.";
                            output.SystemMessage = "";
                            output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                            output.ErrorType = "Custom";

                            return output;
                        }
                    }
                    else
                    {
                        output.EmailAddress = requestfileModel.EmailAddress;
                        output.CustomMessage = "The field 'KeyValue' is required.";
                        output.SystemMessage = "";
                        output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                        output.ErrorType = "Custom";

                        return output;
                    }
                }
                else if (requestfileModel.KeyField.ToLower().Contains("relationid"))
                {
                    // The relation id is parsed inside the existence check and again below; a
                    // non-numeric value throws inside IsExistRelationIdByQuote, is logged there
                    // and then reported here as a System error.
                    bool checkexistrelationid = IsExistRelationIdByQuote(requestfileModel.KeyValue);
                    if (checkexistrelationid)
                    {
                        int relationid = Convert.ToInt32(requestfileModel.KeyValue);
                        // As with the external reference, 0 stands for no matching quote, and the
                        // first quote found for the relation is used.
                        int quoteid = dataContext.Quotes.Where(u => u.RelationID == relationid).Select(r => r.QuoteID).FirstOrDefault();
                        if (quoteid != 0)
                        {
                            // Rewrites KeyValue to the resolved quote id for the same reason as in
                            // the external-reference branch.
                            requestfileModel.KeyValue = Convert.ToString(quoteid);
                            output = AddQuoteFileWebservice(requestfileModel, UserId);
                            return output;
                        }
                        else
                        {
                            output.EmailAddress = requestfileModel.EmailAddress;
                            output.CustomMessage = "This relationId related QuoteId is not available in the database.";
                            output.SystemMessage = "";
                            output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                            output.ErrorType = "Custom";

                            return output;
                        }
                    }
                    else
                    {
                        output.EmailAddress = requestfileModel.EmailAddress;
                        output.CustomMessage = "This relationId related QuoteId is not available in the database.";
                        output.SystemMessage = "";
                        output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                        output.ErrorType = "Custom";

                        return output;
                    }
                }
                else
                {
                    // KeyField values that contain none of the three supported names end here with
                    // a Custom error.
                    output.EmailAddress = requestfileModel.EmailAddress;
                    output.CustomMessage = "The keyfield doed not match available list.";
                    output.SystemMessage = "";
                    output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                    output.ErrorType = "Custom";
                    return output;
                }
                return output;
            }
            catch (DbEntityValidationException ex)
            {
                string errMSg = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errMSg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errMSg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }

                // A validation failure is returned as a System error whose custom message lists
                // the failing properties, and it is also written to the web-service log together
                // with the caller's IP address.
                output.EmailAddress = requestfileModel.EmailAddress;
                output.CustomMessage = errMSg;
                output.SystemMessage = ex.Message.ToString();
                output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                output.ErrorType = "System";
                errorLog.SaveWebServiceLog(requestfileModel.EmailAddress, output.CustomMessage, output.SystemMessage,
                                           output.ActionName, CommanHelper.GetIPAddress(), output.ErrorType);
                return output;
            }
            catch (Exception ex)
            {
                // Any other exception, including bad number formats and a null KeyField, is logged
                // and returned with a generic custom message and the exception text as the system
                // message.
                output.EmailAddress = requestfileModel.EmailAddress;
                output.CustomMessage = "Error generating at Add Quote File Web service.";
                output.SystemMessage = ex.Message.ToString();
                output.ActionName = "QuoteFileRepository/AddNewFileForWebserviceByQuote";
                output.ErrorType = "System";
                errorLog.SaveWebServiceLog(requestfileModel.EmailAddress, output.CustomMessage, output.SystemMessage,
                                           output.ActionName, CommanHelper.GetIPAddress(), output.ErrorType);
                return output;
            }
        }

        /// <summary>
        /// This method is used To Check Exist Relation Id By Quote
        /// </summary>
        /// <param name="relationId">relationId</param>
        /// <returns>bool</returns>
        public bool IsExistRelationIdByQuote(string relationId)
        {
            try
            {
                // A non-numeric relationId throws a FormatException here, which is logged and
                // rethrown; a null value converts to 0.
                Int32 RelationID = Convert.ToInt32(relationId);
                // All matching quotes are loaded only to be counted, so the result is true when at
                // least one quote has this RelationID.
                List<Quote> Quote = dataContext.Quotes.Where(u => u.RelationID == RelationID).ToList();
                if (Quote.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/IsExistRelationIdByQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistRelationIdByQuote");
                throw ex;
            }
        }

        /// <summary>
        /// This method is used To Check Exist Quote Id By Quote
        /// </summary>
        /// <param name="quoteid">quoteid</param>
        /// <returns>bool</returns>
        public bool IsExistQuoteIdByQuote(int quoteid)
        {
            try
            {
                // Returns true when at least one quote has this id; this is the check that guards
                // the direct quote-id branch of the web service.
                List<Quote> Quote = dataContext.Quotes.Where(u => u.QuoteID == quoteid).ToList();
                if (Quote.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/IsExistQuoteIdByQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistQuoteIdByQuote");
                throw ex;
            }
        }

        /// <summary>
        /// This method is used To Check Exist  External Reference By Quote
        /// </summary>
        /// <param name="externalReference">externalReference</param>
        /// <returns>bool</returns>
        public bool IsExistExternalReferenceByQuote(string externalReference)
        {
            try
            {
                // The comparison is exact equality on ExternalReference, passed through to the
                // database query.
                List<Quote> Quote = dataContext.Quotes.Where(u => u.ExternalReference == externalReference).ToList();
                if (Quote.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                // The logged description repeats the text used for the quote-id check, so logs for
                // this method are told apart by the action name.
                handling.SaveError("", "System", "QuoteFileRepository/IsExistExternalReferenceByQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExistQuoteIdByQuote");
                throw ex;
            }
        }

        /// <summary>
        /// This method is used To Add Quote File Webservice
        /// </summary>
        /// <param name="requestfileModel">requestfileModel</param>
        /// <param name="UserId">UserId</param>
        /// <returns>ResponseFileWebserviceModel</returns>
        public ResponseFileWebserviceModel AddQuoteFileWebservice(RequestFileModel requestfileModel, Int32 UserId)
        {
            // The response is created before the try block so both catch handlers can return it;
            // unlike the caller, these handlers do not write to the web-service log.
            ResponseFileWebserviceModel output = new ResponseFileWebserviceModel();
            ErrorLogHandling errorLog = new ErrorLogHandling();
            try
            {

                bool checkexportfilePath = false;
                // A caller-supplied ExportFilePath is accepted only when it exactly matches the
                // KeyValue of an active "UNC Quote File WebService" system constraint.
                if (requestfileModel.ExportFilePath != null && requestfileModel.ExportFilePath != "")
                {
                    checkexportfilePath = IsExportFilePathExists(requestfileModel.ExportFilePath);
                }
                else
                {
                    // When no path is given, the configured constraint supplies the default; if
                    // several constraints match, the first one returned is used.
                    SystemConstraint constraint = dataContext.SystemConstraints.Where(u => u.SystemConstraintType == "UNC Path" && u.IsActive == true && u.SystemConstraintName == "UNC Quote File WebService" && u.KeyField == "UNC").FirstOrDefault();
                    if (constraint == null)
                    {
                        output.EmailAddress = requestfileModel.EmailAddress;
                        output.CustomMessage = "System contraint is not exists in database.";
                        output.SystemMessage = "";
                        output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                        output.ErrorType = "Custom";

                        return output;
                    }
                    else
                    {
                        // The request is updated in place so that the directory, file path and
                        // record built below all use the configured location.
                        requestfileModel.ExportFilePath = constraint.KeyValue.ToString();
                        checkexportfilePath = true;
                    }

                }

                // This is false only when a supplied path matched no configured constraint.
                if (checkexportfilePath)
                {

                    // Checks run in a fixed order (FileType, DocumentName, FileData, file-name
                    // shape, name uniqueness), and the first failure is returned as a Custom
                    // error.
                    if (requestfileModel.FileType != null && requestfileModel.FileType != "")
                    {
                        if (requestfileModel.DocumentName != null && requestfileModel.DocumentName != "")
                        {
                            if (requestfileModel.FileData != null && requestfileModel.FileData != "")
                            {
                                // Rejects names that contain directory parts or invalid
                                // characters, so the file can only land directly inside
                                // ExportFilePath.
                                if (!IsPlainFileName(requestfileModel.DocumentName))
                                {
                                    output.EmailAddress = requestfileModel.EmailAddress;
                                    output.CustomMessage = "The field 'DocumentName' is not a valid file name.";
                                    output.SystemMessage = "";
                                    output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                                    output.ErrorType = "Custom";
                                    return output;
                                }

                                // Document names must be unique across all quote files, not only
                                // within the target quote.
                                bool checkDocumentName = IsDocumentFileNameExists(requestfileModel.DocumentName);
                                if (!checkDocumentName)
                                {
                                    // Creates the target directory, including missing parent
                                    // folders, the first time it is used.
                                    if (!System.IO.Directory.Exists(requestfileModel.ExportFilePath))
                                    {
                                        System.IO.Directory.CreateDirectory(requestfileModel.ExportFilePath);
                                    }

                                    // Plain concatenation again, so the configured path must end
                                    // with a separator; "\\srv\files\" + "offer.pdf" gives
                                    // "\\srv\files\offer.pdf".
                                    string UploadFilePath = requestfileModel.ExportFilePath + requestfileModel.DocumentName;

                                    // FileData must be valid Base64; otherwise FromBase64String
                                    // throws, nothing is written, and the general catch returns a
                                    // System error.
                                    System.IO.File.WriteAllBytes(UploadFilePath, Convert.FromBase64String(requestfileModel.FileData));

                                    QuoteFile quotefile = new QuoteFile();
                                    // KeyValue holds the quote id at this point, either as sent or
                                    // as rewritten by AddNewFileForWebserviceByQuote.
                                    quotefile.QuoteID = Convert.ToInt32(requestfileModel.KeyValue);
                                    quotefile.ExportFilePath = requestfileModel.ExportFilePath + requestfileModel.DocumentName;
                                    quotefile.FileType = requestfileModel.FileType;
                                    // A CreatedUser of 0 means the request did not name a creator,
                                    // so the user id passed in by the caller is used instead.
                                    if (requestfileModel.CreatedUser != 0)
                                    {
                                        quotefile.CreatedUser = requestfileModel.CreatedUser;
                                    }
                                    else
                                    {
                                        quotefile.CreatedUser = UserId;
                                    }

                                    quotefile.UpdatedUser = null;

                                    // A supplied CreatedAt string is parsed with the current
                                    // culture's date format; an unparsable value throws and is
                                    // returned as a System error.
                                    if (requestfileModel.CreatedAt != null && requestfileModel.CreatedAt != "")
                                    {
                                        quotefile.CreatedAt = Convert.ToDateTime(requestfileModel.CreatedAt);
                                    }
                                    else
                                    {
                                        quotefile.CreatedAt = DateTime.Now;
                                    }
                                    quotefile.DocumentName = requestfileModel.DocumentName;
                                    this.AddNew(quotefile);
                                    // Invalidates the cached list of the quote the file was added
                                    // to.
                                    cacheProvider.Remove("GetAllFileByQuoteId" + "_" + quotefile.QuoteID);
                                    // The returned FileID is the QuoteFileID the entity holds
                                    // after AddNew; ErrorType is empty only on this success path.
                                    output.FileID = quotefile.QuoteFileID;
                                    output.EmailAddress = requestfileModel.EmailAddress;
                                    output.CustomMessage = "The File was added successfully.";
                                    output.SystemMessage = "";
                                    output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                                    output.ErrorType = "";
                                    return output;
                                }
                                else
                                {
                                    output.EmailAddress = requestfileModel.EmailAddress;
                                    output.CustomMessage = "The DocumentName Already Exist.";
                                    output.SystemMessage = "";
                                    output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                                    output.ErrorType = "Custom";
                                    return output;
                                }
                            }
                            else
                            {
                                output.EmailAddress = requestfileModel.EmailAddress;
                                output.CustomMessage = "The field 'FileData' is required.";
                                output.SystemMessage = "";
                                output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                                output.ErrorType = "Custom";
                                return output;
                            }
                        }
                        else
                        {
                            output.EmailAddress = requestfileModel.EmailAddress;
                            output.CustomMessage = "The field 'DocumentName' is required.";
                            output.SystemMessage = "";
                            output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                            output.ErrorType = "Custom";
                            return output;
                        }
                    }
                    else
                    {
                        output.EmailAddress = requestfileModel.EmailAddress;
                        output.CustomMessage = "The field 'FileType' is required.";
                        output.SystemMessage = "";
                        output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                        output.ErrorType = "Custom";
                        return output;
                    }
                }
                else
                {
                    output.EmailAddress = requestfileModel.EmailAddress;
                    output.CustomMessage = "An ExportFilePath Not available In System Constraint.";
                    output.SystemMessage = "";
                    output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                    output.ErrorType = "Custom";

                    return output;
                }

            }
            catch (DbEntityValidationException ex)
            {
                string errMSg = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    errMSg = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errMSg += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        ve.PropertyName, ve.ErrorMessage);
                    }
                }

                // Validation failures return the assembled property errors as the custom message
                // and the exception text as the system message.
                output.EmailAddress = requestfileModel.EmailAddress;
                output.CustomMessage = errMSg;
                output.SystemMessage = ex.Message.ToString();
                output.ActionName = "QuoteFileRepository/AddNewLeadFileForWebservice";
                output.ErrorType = "System";
                return output;
            }
            catch (Exception ex)
            {
                output.EmailAddress = requestfileModel.EmailAddress;
                output.CustomMessage = "Error generating at Add Quote File Web service.";
                output.SystemMessage = ex.Message.ToString();
                output.ActionName = "QuoteFileRepository/AddQuoteFileWebservice";
                output.ErrorType = "System";
                return output;
            }
        }

        /// <summary>
        /// This method is used To check Is Export File Path Exists
        /// </summary>
        /// <param name="exportfilePath">exportfilePath</param>
        /// <returns>bool</returns>
        public bool IsExportFilePathExists(string exportfilePath)
        {
            try
            {
                // Uses the same constraint filter as the default-path lookup above, with an added
                // exact match on KeyValue; the method returns true when at least one such
                // constraint exists.
                List<SystemConstraint> SystemConstraint = dataContext.SystemConstraints.Where(
                u => u.SystemConstraintType == "UNC Path" && u.IsActive == true && u.SystemConstraintName == "UNC Quote File WebService"
                && u.KeyValue == exportfilePath && u.KeyField == "UNC").ToList();
                if (SystemConstraint.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/IsExportFilePathExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsExportFilePathExists");
                throw ex;
            }
        }

        /// <summary>
        /// Expects a non-null name; the caller only calls it after checking that DocumentName is
        /// not null or empty.
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            // "." and ".." are rejected because they refer to directories, and any character from
            // the platform's invalid file-name set makes the name invalid.
            if (fileName == "." || fileName == ".." || fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0)
            {
                return false;
            }
            // GetFileName keeps only the last path segment, so "sub/a.pdf" becomes "a.pdf" and
            // fails the comparison, while "a.pdf" returns itself and passes.
            return System.IO.Path.GetFileName(fileName) == fileName;
        }

        public bool IsDocumentFileNameExists(string documentfileName)
        {
            try
            {
                // Counts QuoteFile rows with exactly this DocumentName across all quotes; any
                // match makes the upload fail with "Already Exist".
                List<QuoteFile> Quotefile = dataContext.QuoteFiles.Where(u => u.DocumentName == documentfileName).ToList();
                if (Quotefile.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace and rethrown; when called from
                // AddQuoteFileWebservice, that method's general catch turns it into a System error
                // response.
                ErrorLogHandling handling = new ErrorLogHandling();
                handling.SaveError("", "System", "QuoteFileRepository/IsDocumentFileNameExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsDocumentFileNameExists");
                throw ex;
            }
        }
    }
}
