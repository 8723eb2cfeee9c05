/*
 * Creates, changes and removes source records keyed by a response code, and answers web-service
 * callers with a response model instead of throwing. The add and update paths run a fixed chain of
 * lookups before writing: first the response code, then the web form, then a status check. Each
 * failed step returns early with ErrorType "Custom", and caught exceptions come back with
 * ErrorType "System". Update and delete both read the stored record's status through
 * IsStatusFinal, so a record whose status is final for web forms refuses both. A separate add path
 * for other callers takes its environment from a system constraint and returns only the response
 * code, or null on failure.
 */
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Helper;
using System.Data.Entity.Validation;
using System.Linq.Expressions;
using System.Security.Cryptography;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for the SourceRecord entity over CalvoVioDBContext. AddNew, Update, Delete and
    /// GetifAny used below come from BaseRepository, while the existence checks query the inherited
    /// dataContext directly.
    /// </summary>
    public class SourceRecordsRepository : BaseRepository<DAL.Entity.SourceRecord, CalvoVioDBContext>, ISourceRecordsRepository
    {

        #region AddNewSourceRecordForWebservice
        /// <summary>
        /// Creates a record for a web-service call. The checks run in this order: fill in a
        /// response code if none was sent, reject a code already stored, reject an unknown web
        /// form, reject a status that is not a web-form status, then build and add the entity.
        /// Every outcome, exceptions included, comes back as a response model. ResponseCode is
        /// filled only on success, and every reply echoes the request's EmailAddress.
        /// </summary>
        public ResponseSourceRecordWebserviceModel AddNewSourceRecordForWebservice(RequestSourceRecordModel requestSourceRecordModel, int UserId)
        {
            // Created up front so that every early return and both catch blocks fill the same
            // object.
            ResponseSourceRecordWebserviceModel responseSourceRecordForWebServices = new ResponseSourceRecordWebserviceModel();


            ErrorLogHandling errorLogHandling = new ErrorLogHandling();
            try
            {
                // A blank or whitespace-only code triggers generation. A code the caller supplied
                // is kept as it is and only checked for collisions below.
                if (String.IsNullOrWhiteSpace(requestSourceRecordModel.ResponseCode))
                {
                    // Digit alphabet for the generated code. Seven picks from these ten characters
                    // give 10,000,000 possible suffixes.
                    string pass = "0123456789";
                    char[] chars = new char[7];
                    // Digits come from a cryptographic generator rather than System.Random. The
                    // generator is disposed once the seven picks are done.
                    using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                    {
                        for (int i = 0; i < chars.Length; i++)
                        {
                            // NextRandomIndex returns 0..9 without modulo bias, so each digit is
                            // equally likely at every position.
                            chars[i] = pass[NextRandomIndex(rng, pass.Length)];
                        }
                    }
                    string randomStr = new string(chars);
                    // The prefix S plus seven digits gives an eight-character code such as
                    // S0384721. It is written back into the request so that the existence check
                    // and the entity both see the same value.
                    requestSourceRecordModel.ResponseCode = "S" + randomStr;
                }
                // A generated code goes through the same collision check as a supplied one. On a
                // clash the method returns the in-use message and does not retry with a new code.
                bool ifResponceCodeexists = IsResponceCodeExists(requestSourceRecordModel.ResponseCode);
                if (!ifResponceCodeexists)
                {
                    int? WebFormID = requestSourceRecordModel.WebFormID;
                    // The web form must exist before the status is looked at, so an unknown form
                    // returns here without checking the status.
                    bool ifWebFormIdexists = IsWebFormIdExists(requestSourceRecordModel.WebFormID);
                    if (!ifWebFormIdexists)
                    {
                        responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                        responseSourceRecordForWebServices.CustomMessage = "This WebFormID is not available in the database.";
                        responseSourceRecordForWebServices.SystemMessage = "";
                        responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/AddNewSourceRecordForWebservice";
                        responseSourceRecordForWebServices.ErrorType = "Custom";
                        return responseSourceRecordForWebServices;
                    }

                    int? Status = requestSourceRecordModel.Status;
                    // Unlike the update path, the status sent in the request is checked here: it
                    // must be a status row with ModuleWebForms set. Whether that status is final
                    // does not matter on add.
                    bool ifStatusexists = IsStatusIdExists(requestSourceRecordModel.Status);
                    if (!ifStatusexists)
                    {
                        responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                        responseSourceRecordForWebServices.CustomMessage = "This StatusID is not available in the database.";
                        responseSourceRecordForWebServices.SystemMessage = "";
                        responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/AddNewSourceRecordForWebservice";
                        responseSourceRecordForWebServices.ErrorType = "Custom";
                        return responseSourceRecordForWebServices;
                    }

                    // Fields are copied straight from the request. CreatedAt takes local server
                    // time and CreatedUser the caller's id. Environment and InputXML2 are not set
                    // on this path, only in AddNewSourceRecords.
                    DAL.Entity.SourceRecord objSourceRecord = new DAL.Entity.SourceRecord();
                    objSourceRecord.ResponseCode = requestSourceRecordModel.ResponseCode;
                    objSourceRecord.WebFormID = requestSourceRecordModel.WebFormID;
                    objSourceRecord.Status = requestSourceRecordModel.Status;
                    objSourceRecord.ChangeSource = requestSourceRecordModel.ChangeSource;
                    objSourceRecord.InputXML = requestSourceRecordModel.InputXML;
                    objSourceRecord.OutputXML = requestSourceRecordModel.OutputXML;
                    objSourceRecord.KeyFields = requestSourceRecordModel.KeyFields;
                    objSourceRecord.CreatedAt = DateTime.Now;
                    objSourceRecord.CreatedUser = UserId;
                    objSourceRecord.KeyValues = requestSourceRecordModel.KeyValues;
                    // The add goes through the base repository. If it raises a
                    // DbEntityValidationException, that lands in the first catch block below.
                    this.AddNew(objSourceRecord);

                    // ResponseCode is set only on this success path, so the caller reads a
                    // generated code from the reply.
                    responseSourceRecordForWebServices.ResponseCode = requestSourceRecordModel.ResponseCode;
                    responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                    responseSourceRecordForWebServices.CustomMessage = "The SourceRecord was added successfully.";
                    responseSourceRecordForWebServices.SystemMessage = "";
                    responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/AddNewSourceRecordForWebservice";
                    responseSourceRecordForWebServices.ErrorType = "";
                    return responseSourceRecordForWebServices;

                }
                // Reached only when the response code is already stored.
                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                responseSourceRecordForWebServices.CustomMessage = "This ResponseCode is already in use.";
                responseSourceRecordForWebServices.SystemMessage = "";
                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/AddNewSourceRecordForWebservice";
                responseSourceRecordForWebServices.ErrorType = "Custom";
                return responseSourceRecordForWebServices;

            }

            catch (DbEntityValidationException dbEx)
            {
                // Builds a readable message from the Entity Framework validation results: a header
                // naming the entity type and its state, then one line per failing property with
                // its error text.
                string error = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                // Validation failures are reported as ErrorType System, with the formatted details
                // in CustomMessage and the exception text in SystemMessage.
                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                responseSourceRecordForWebServices.CustomMessage = error;
                responseSourceRecordForWebServices.SystemMessage = dbEx.Message.ToString();
                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/AddNewSourceRecordForWebservice";
                responseSourceRecordForWebServices.ErrorType = "System";
                return responseSourceRecordForWebServices;
            }


            catch (Exception ex)
            {
               
                // Other exceptions are returned rather than rethrown, with a fixed CustomMessage
                // and the exception text in SystemMessage. The check methods called above log
                // their own errors before rethrowing, so that logging has already happened when
                // this block runs.
                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                responseSourceRecordForWebServices.CustomMessage = "Error generating at Add New Source Record For Web service.";
                responseSourceRecordForWebServices.SystemMessage = ex.Message.ToString();
                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/AddNewSourceRecordForWebservice";
                responseSourceRecordForWebServices.ErrorType = "System";
                return responseSourceRecordForWebServices;
            }

        }
        #endregion

        /// <summary>
        /// Picks an index in 0..maxExclusive-1 by rejection sampling. A raw 32-bit value is drawn
        /// again while it lies at or above limit, the largest multiple of maxExclusive that fits;
        /// what remains maps onto every index equally often. For maxExclusive = 10, uint.MaxValue %
        /// 10 is 5, so limit is 4,294,967,290, and the values 0..4,294,967,289 split into ten
        /// groups of 429,496,729. maxExclusive must be positive, because zero would divide by zero.
        /// </summary>
        private static int NextRandomIndex(RandomNumberGenerator rng, int maxExclusive)
        {
            byte[] buffer = new byte[4];
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxExclusive);
            uint value;
            do
            {
                rng.GetBytes(buffer);
                // Four random bytes read as an unsigned integer, so any value from 0 to
                // uint.MaxValue can appear.
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            // Only values below limit reach this line, so the remainder is uniform. For
            // maxExclusive = 10, only 5 of the 4,294,967,296 possible values are rejected, about
            // one draw in 860 million.
            return (int)(value % (uint)maxExclusive);
        }

        #region IsResponceCodeExists
        /// <summary>
        /// Checks whether the ResponceCode Exists in the database or not
        /// </summary>
        /// <param name="responceCode"></param>
        /// <returns></returns>
        public bool IsResponceCodeExists(string responceCode)
        {
            try
            {
                // Exact equality on ResponseCode. The matches are materialised and counted, so any
                // match, including duplicates, yields true.
                List<SourceRecord> source = dataContext.SourceRecords.Where(u => u.ResponseCode == responceCode).ToList();
                if (source.Count() > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // The error is logged with its stack trace and message and then thrown again, so
                // the add and update paths still reach their own catch blocks.
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/IsResponceCodeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is response Code Exists Or Not");
                throw ex;
            }
        }
        #endregion
        #region GetSourceRecordIDByResponceCode
        /// <summary>
        /// Returns the whole stored entity for a response code, or null when none matches. With
        /// several matches, the first row the query returns is used.
        /// </summary>
        public SourceRecord GetSourceRecordIDByResponceCode(string responceCode)
        {
            try
            {
                SourceRecord source = dataContext.SourceRecords.Where(u => u.ResponseCode == responceCode).FirstOrDefault();
                if (source != null)
                {
                    return source;
                }
                return null;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logged and rethrown, so the caller decides how the failure is reported.
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/GetSourceRecordIDByResponceCode", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSourceRecordIDByResponceCode");
                throw ex;
            }
        }
        #endregion
        #region IsWebFormIdExists
        /// <summary>
        /// Checks whether the WebForm ID Exists in the database or not
        /// </summary>
        /// <param name="webFormId"></param>
        /// <returns></returns>
        public bool IsWebFormIdExists(int webFormId)
        {
            try
            {
                // Any web form row with this id counts. Nothing else about the form is checked.
                List<WebForm> webForms = dataContext.WebForms.Where(w => w.WebFormID == webFormId).ToList();
                if (webForms.Count() > 0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/IsWebFormIdExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is WebForm Id Exists Or Not");
                throw ex;
            }
        }
        #endregion
        #region IsStatusIdExists
        /// <summary>
        /// Checks whether the Status Id  exists in the database or not
        /// </summary>
        /// <param name="statusId"></param>
        /// <returns></returns>
        public bool IsStatusIdExists(int statusId)
        {

            try
            {
                // A status counts only if its row has this id and ModuleWebForms set to true, so
                // ids that are valid only for other modules are rejected by the add path.
                List<DAL.Entity.Status> status = dataContext.Status.Where(s => s.Id == statusId && s.ModuleWebForms == true).ToList();
                if (status.Count() > 0)
                {
                    return true;
                }
                return false;
            }

            catch (Exception ex)
            {

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/IsStatusIdExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Status Id Exists Or Not");
                throw ex;

            }
        }
        #endregion
        #region UpdateSourceRecordForWebservice
        /// <summary>
        /// Updates an existing record found by its response code. The code is required and must
        /// match a stored record, and the web form must exist. The status already stored must
        /// not be final. Creation and last-update fields are kept separate: only UpdatedAt and
        /// UpdatedUser are set here.
        /// </summary>
        public ResponseSourceRecordWebserviceModel UpdateSourceRecordForWebservice(RequestSourceRecordModel requestSourceRecordModel, int UserId)
        {
            ResponseSourceRecordWebserviceModel responseSourceRecordForWebServices = new ResponseSourceRecordWebserviceModel();
            ErrorLogHandling errorLogHandling = new ErrorLogHandling();
            try
            {
                // A blank code is refused with a Custom error, because the response code is the
                // only way this method finds the record to change.
                if (!String.IsNullOrWhiteSpace(requestSourceRecordModel.ResponseCode))
                {
                    // First gate: a record id exists for the code. A false result falls through to
                    // the can-no-longer-be-updated reply further down, which carries the same text
                    // as the final-status refusal.
                    bool ifCheckSourceRecord = IsCheckSourceRecord(requestSourceRecordModel.ResponseCode);
                    if (ifCheckSourceRecord)
                    {
                        // Second check on the same code by exact match, made before the web form
                        // is looked at.
                        bool ifResponceCodeexists = IsResponceCodeExists(requestSourceRecordModel.ResponseCode);
                        if (ifResponceCodeexists)
                        {
                            int? WebFormID = requestSourceRecordModel.WebFormID;
                            // The web form sent in the request must exist, as on add. Unlike add,
                            // the request's Status is not checked against the status table before
                            // it is written.
                            bool ifWebFormIdexists = IsWebFormIdExists(requestSourceRecordModel.WebFormID);
                            if (!ifWebFormIdexists)
                            {
                                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                                responseSourceRecordForWebServices.CustomMessage = "This WebFormID is not available in the database.";
                                responseSourceRecordForWebServices.SystemMessage = "";
                                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                                responseSourceRecordForWebServices.ErrorType = "Custom";
                                return responseSourceRecordForWebServices;
                            }

                            int? Status = requestSourceRecordModel.Status;
                            // The final-status check uses the status already stored, not the
                            // status sent in the request. A status that is not flagged for web forms is
                            // not treated as final here, so it passes.
                            bool ifStatusexists = IsCheckDeleteSourceRecord(requestSourceRecordModel.ResponseCode);
                            if (ifStatusexists)
                            {
                                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                                responseSourceRecordForWebServices.CustomMessage = "This SoureceRecord can no longer be updated.";
                                responseSourceRecordForWebServices.SystemMessage = "";
                                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                                responseSourceRecordForWebServices.ErrorType = "Custom";
                                return responseSourceRecordForWebServices;
                            }

                            // The record is read again by response code and tracked by the
                            // context. Every field below is overwritten from the request, so a
                            // field the caller leaves out is replaced with whatever the request
                            // model holds for it.
                            SourceRecord objSourceRecord = dataContext.SourceRecords.FirstOrDefault(sourceobj => sourceobj.ResponseCode == requestSourceRecordModel.ResponseCode);
                            objSourceRecord.ResponseCode = requestSourceRecordModel.ResponseCode;
                            objSourceRecord.WebFormID = requestSourceRecordModel.WebFormID;
                            objSourceRecord.Status = requestSourceRecordModel.Status;
                            objSourceRecord.ChangeSource = requestSourceRecordModel.ChangeSource;
                            objSourceRecord.InputXML = requestSourceRecordModel.InputXML;
                            objSourceRecord.OutputXML = requestSourceRecordModel.OutputXML;
                            objSourceRecord.KeyFields = requestSourceRecordModel.KeyFields;
                            // CreatedAt and CreatedUser stay untouched, and only the update stamps
                            // change, using local server time.
                            objSourceRecord.UpdatedAt = DateTime.Now;
                            objSourceRecord.UpdatedUser = UserId;
                            objSourceRecord.KeyValues = requestSourceRecordModel.KeyValues;
                            // Update on the base repository is followed by an explicit
                            // SaveChanges, so validation failures raised while saving surface in
                            // the DbEntityValidationException block below.
                            this.Update(objSourceRecord);
                            dataContext.SaveChanges();
                            // Taken from the saved entity, and set only on success.
                            responseSourceRecordForWebServices.ResponseCode = objSourceRecord.ResponseCode;
                            responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                            responseSourceRecordForWebServices.CustomMessage = "The SourceRecord was update successfully.";
                            responseSourceRecordForWebServices.SystemMessage = "";
                            responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                            responseSourceRecordForWebServices.ErrorType = "";
                            return responseSourceRecordForWebServices;
                        }

                        responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                        responseSourceRecordForWebServices.CustomMessage = "There already exists a SourceRecords for this\u00A0ResponceCode.";
                        responseSourceRecordForWebServices.SystemMessage = "";
                        responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                        responseSourceRecordForWebServices.ErrorType = "Custom";
                        return responseSourceRecordForWebServices;
                    }
                    // Reached when no record id is found for the code.
                    responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                    responseSourceRecordForWebServices.CustomMessage = "This SoureceRecord can no longer be updated.";
                    responseSourceRecordForWebServices.SystemMessage = "";
                    responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                    responseSourceRecordForWebServices.ErrorType = "Custom";
                    return responseSourceRecordForWebServices;
                }
                // Reached when the response code is missing or whitespace.
                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                responseSourceRecordForWebServices.CustomMessage = "An Respoce Code is required.";
                responseSourceRecordForWebServices.SystemMessage = "";
                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                responseSourceRecordForWebServices.ErrorType = "Custom";
                return responseSourceRecordForWebServices;
            }

            catch (DbEntityValidationException dbEx)
            {
                // Same formatting of validation errors as in the add path.
                string error = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                responseSourceRecordForWebServices.CustomMessage = error;
                responseSourceRecordForWebServices.SystemMessage = dbEx.Message.ToString();
                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                responseSourceRecordForWebServices.ErrorType = "System";
                return responseSourceRecordForWebServices;
            }

            catch (Exception ex)
            {
               
                // Other exceptions, including those the check methods rethrow after logging, come
                // back as a System reply.
                responseSourceRecordForWebServices.EmailAddress = requestSourceRecordModel.EmailAddress;
                responseSourceRecordForWebServices.CustomMessage = "Error generating at Update Source Record For Web service.";
                responseSourceRecordForWebServices.SystemMessage = ex.Message.ToString();
                responseSourceRecordForWebServices.ActionName = "SourceRecordsRepository/UpdateSourceRecordForWebservice";
                responseSourceRecordForWebServices.ErrorType = "System";
                return responseSourceRecordForWebServices;

            }

        }
        #endregion
        #region DeleteSourceRecordForWebservice
        /// <summary>
        /// Removes the record with the given response code for a web-service call. A blank code, a
        /// record whose stored status is final, and a code with no record each return a Custom
        /// reply. Replies use ResponseWebserviceModel, and no ResponseCode is set on them.
        /// </summary>
        public ResponseWebserviceModel DeleteSourceRecordForWebservice(RequestDeleteSourceRecordModel requestDeleteSourceRecordModel)
        {
            ResponseWebserviceModel responseWebserviceForDelete = new ResponseWebserviceModel();

            ErrorLogHandling errorLogHandling = new ErrorLogHandling();
            try
            {
                if (!String.IsNullOrWhiteSpace(requestDeleteSourceRecordModel.ResponseCode))
                {
                    // IsCheckDeleteSourceRecord returns false both for a non-final status and for
                    // an unknown code, so the lookup below is what tells the not-found case apart.
                    bool ifCheckDeleteSourceRecord = IsCheckDeleteSourceRecord(requestDeleteSourceRecordModel.ResponseCode);
                    if (!ifCheckDeleteSourceRecord)
                    {
                        SourceRecord objSourceRecord = dataContext.SourceRecords.FirstOrDefault(s => s.ResponseCode == requestDeleteSourceRecordModel.ResponseCode);
                        if (objSourceRecord != null)
                        {
                            // Removal is left to the base repository's Delete, and the reply is
                            // built once that call returns.
                            Delete(objSourceRecord);
                            responseWebserviceForDelete.EmailAddress = requestDeleteSourceRecordModel.EmailAddress;
                            responseWebserviceForDelete.CustomMessage = "The SourceRecord was deleted successfully.";
                            responseWebserviceForDelete.SystemMessage = "";
                            responseWebserviceForDelete.ActionName = "SourceRecordsRepository/DeleteSourceRecordForWebservice";
                            responseWebserviceForDelete.ErrorType = "";
                            return responseWebserviceForDelete;
                        }

                        responseWebserviceForDelete.EmailAddress = requestDeleteSourceRecordModel.EmailAddress;
                        responseWebserviceForDelete.CustomMessage = "This SourceRecord does not yet exist. The ResponseCode can't be found.";
                        responseWebserviceForDelete.SystemMessage = "";
                        responseWebserviceForDelete.ActionName = "SourceRecordsRepository/DeleteSourceRecordForWebservice";
                        responseWebserviceForDelete.ErrorType = "Custom";
                        return responseWebserviceForDelete;
                    }
                    responseWebserviceForDelete.EmailAddress = requestDeleteSourceRecordModel.EmailAddress;
                    responseWebserviceForDelete.CustomMessage = "This SourceRecord can no longer be deleted.";
                    responseWebserviceForDelete.SystemMessage = "";
                    responseWebserviceForDelete.ActionName = "SourceRecordsRepository/DeleteSourceRecordForWebservice";
                    responseWebserviceForDelete.ErrorType = "Custom";
                    return responseWebserviceForDelete;
                }
                responseWebserviceForDelete.EmailAddress = requestDeleteSourceRecordModel.EmailAddress;
                responseWebserviceForDelete.CustomMessage = "An ResponseCode is required.";
                responseWebserviceForDelete.SystemMessage = "";
                responseWebserviceForDelete.ActionName = "SourceRecordsRepository/DeleteSourceRecordForWebservice";
                responseWebserviceForDelete.ErrorType = "Custom";
                return responseWebserviceForDelete;
            }

            catch (Exception ex)
            {
               
                // Any exception is returned as a System reply rather than rethrown. The
                // final-status check logs its own error before the exception arrives here.
                responseWebserviceForDelete.EmailAddress = requestDeleteSourceRecordModel.EmailAddress;
                responseWebserviceForDelete.CustomMessage = "Error generating at Delete ResponseCode Web Services.";
                responseWebserviceForDelete.SystemMessage = ex.Message.ToString();
                responseWebserviceForDelete.ActionName = "SourceRecordsRepository/DeleteLeadForWebservice";
                responseWebserviceForDelete.ErrorType = "System";
                return responseWebserviceForDelete;
            }


        }
        #endregion
        #region IsCheckDeleteSourceRecord
        /// <summary>
        /// Reports whether the record for a response code is locked, meaning its stored status is
        /// final for web forms; update and delete both use it. An unknown code returns false, the
        /// same answer as for an unlocked record.
        /// </summary>
        public bool IsCheckDeleteSourceRecord(string responsecode)
        {
            try
            {
                var objSourceRecord = false;
                // Only the key is selected. FirstOrDefault on an int yields 0 when no row matches,
                // so 0 stands for not found, and a stored SourceRecordID of 0 would be read the
                // same way.
                var sourcerecordId = (from u in dataContext.SourceRecords where u.ResponseCode == responsecode select u.SourceRecordID).FirstOrDefault();
                if (sourcerecordId != 0)
                {
                    // Loads the full record by that id to read its stored Status. That stored
                    // value decides finality, not any status a caller sends.
                    SourceRecord source = dataContext.SourceRecords.Where(s => s.SourceRecordID == sourcerecordId).FirstOrDefault();
                    objSourceRecord = IsStatusFinal(source.Status);
                }
                else
                {
                    objSourceRecord = false;
                }
                return objSourceRecord;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Logged and rethrown; update and delete turn the exception into a System reply.
                errorLogHandling.SaveError("", "System", "LeadRepository/IsCheckDeleteLead", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Check Delete Lead Or Not.");
                throw ex;
            }

        }
        #endregion
        #region IsCheckSourceRecord
        /// <summary>
        /// Presence check by response code: true when a matching row has a non-zero SourceRecordID.
        /// It answers the same question as IsResponceCodeExists but projects the id instead of
        /// loading whole rows.
        /// </summary>
        public bool IsCheckSourceRecord(string responceCode)
        {
            try
            {
                bool ifLeadExists = false;
                var sourcerecordId = (from u in dataContext.SourceRecords where u.ResponseCode == responceCode select u.SourceRecordID).FirstOrDefault();
                if (sourcerecordId != 0)
                {
                    ifLeadExists = true;
                }
                else
                {
                    ifLeadExists = false;
                }
                return ifLeadExists;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/IsCheckSourceRecord", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Check Source Record Or Not.");
                throw ex;
            }
        }
        #endregion
        #region IsStatusFinal

        /// <summary>
        /// True only when a status row matches all three conditions: this id, ModuleWebForms set
        /// and IsFinal set. A final status flagged only for another module, or an unknown id, gives
        /// false.
        /// </summary>
        public bool IsStatusFinal(int statusId)
        {

            try
            {
                // All three filters run in the query; the returned rows are then counted in
                // memory.
                List<DAL.Entity.Status> status = dataContext.Status.Where(s => s.Id == statusId && s.ModuleWebForms == true && s.IsFinal == true).ToList();
                if (status.Count() > 0)
                {
                    return true;
                }
                return false;
            }

            catch (Exception ex)
            {

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/IsStatusFinal", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Status Final Or Not");
                throw ex;

            }
        }
        #endregion

        #region IsPrefillFormExistsByWebformId
        /// <summary>
        /// Asks whether another record already uses the same web form with the same KeyFields and
        /// KeyValues strings. The record with sourceRecordId is excluded so that it does not match
        /// itself, and an id no stored record has checks against all records. Matching is exact
        /// string equality, so any difference in order or spacing within the keys counts as
        /// different.
        /// </summary>
        public bool IsPrefillFormExistsByWebformId(int WebFormID, int sourceRecordId, string keyField, string KeyValues)
        {
            try
            {
                // The predicate goes to the base repository's GetifAny, and its result is returned
                // unchanged.
                return this.GetifAny(r => r.SourceRecordID != sourceRecordId && r.WebFormID == WebFormID && r.KeyFields == keyField && r.KeyValues == KeyValues);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/IsPrefillFormExistsByWebformId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsPrefillFormExistsByWebformId");
                throw ex;
            }
        }
        #endregion
        #region AddNewSourceRecords
        /// <summary>
        /// Adds a record for callers outside the web-service flow and returns its response code, or
        /// null after logging when anything fails. A missing code is replaced by a new GUID string.
        /// The record's Environment comes from the system constraint named Environment under the
        /// key SourceRecordsEnvironment, with test as the fallback. No check for an existing
        /// response code is made here.
        /// </summary>
        public string AddNewSourceRecords(SourceRecordModel sourceRecordModel)
        {
            try
            {
                // The constraint is read on every call through a new repository instance.
                ISystemConstraintRepository systemConstraintRepository = new SystemConstraintRepository();
                string Name = "Environment";
                string KeyField = "SourceRecordsEnvironment";
                SystemConstraintModel systemConstraintModel = systemConstraintRepository.GetSystemConstraintByKeyFieldAndName(KeyField, Name);
                DAL.Entity.SourceRecord sourceRecord = new DAL.Entity.SourceRecord();
                if (string.IsNullOrWhiteSpace(sourceRecordModel.ResponseCode))
                {
                    // A 36-character GUID string with hyphens, unlike the eight-character S codes
                    // made by the web-service add.
                    sourceRecordModel.ResponseCode = Guid.NewGuid().ToString();
                }
                sourceRecord.ResponseCode = sourceRecordModel.ResponseCode;
                // Two cases fall back to test: no constraint row at all, or a row whose KeyValue
                // is null.
                if (systemConstraintModel != null)
                {
                    if (systemConstraintModel.KeyValue != null)
                    {
                        sourceRecord.Environment = systemConstraintModel.KeyValue;
                    }
                    else
                    {
                        sourceRecord.Environment = "test";
                    }
                }
                else
                {
                    sourceRecord.Environment = "test";
                }
                sourceRecord.WebFormID = sourceRecordModel.WebFormID;
                sourceRecord.InputXML = sourceRecordModel.InputXML;
                sourceRecord.OutputXML = sourceRecordModel.OutputXML;
                sourceRecord.Status = sourceRecordModel.Status;
                sourceRecord.KeyFields = sourceRecordModel.KeyFields;
                sourceRecord.KeyValues = sourceRecordModel.KeyValues;
                sourceRecord.CreatedAt = DateTime.Now;
                // CreatedUser comes from the model's CreateUser, not from a separate user id
                // parameter as on the web-service path. InputXML2 and Environment are set only on
                // this path.
                sourceRecord.CreatedUser = sourceRecordModel.CreateUser;
                sourceRecord.InputXML2 = sourceRecordModel.InputXML2;
                sourceRecord.ChangeSource = sourceRecordModel.ChangeSource;
                this.AddNew(sourceRecord);
                // Returns the code that was stored, including a generated GUID, so callers can
                // find the record later.
                return sourceRecord.ResponseCode;
            }
            catch (DbEntityValidationException dbEx)
            {
                // The validation details are formatted as in the web-service paths, but here they
                // go only to the error log.
                string error = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                    validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);

                    }

                }

                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/AddNewSourceRecords", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), error);
                // Null is this method's only failure signal, so callers must check for it.
                return null;
            }
            catch (Exception ex)
            {
                // Any other failure is logged with a fixed message and also yields null instead of
                // an exception.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "SourceRecordsRepository/AddNewSourceRecords", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewSourceRecords");
                return null;
            }


        }
        #endregion
    }
}
