/*
 * Stores the log of web-service calls and can replay a logged request. Paged and full listings
 * come from two stored procedures. Single reads and deletes go through the Entity Framework
 * context and the base repository, and inserts stamp CreatedDate before handing the entity to
 * AddNew. UpdateWebserviceLog either copies a model onto the stored row or, with its flag set,
 * parses the row's XML OriginalMessage into a DataSet, sends its rows to the quote, relation,
 * source-record, lead, file, equipment or item repository by a keyword in the message, and writes
 * the last outcome back to the row. After a replay it calls GetAllWebServiceLogList and
 * DeleteWebserviceLog to drop the newest log entry for the caller's IP. Inside their try blocks,
 * the methods save failures through ErrorLogHandling.SaveError and then rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.Common;
using CalvoVio.Model.DTO;
using QuoteVersionItem = CalvoVio.Model.DTO.QuoteVersionItem;
using QuoteVersionPackage = CalvoVio.Model.DTO.QuoteVersionPackage;
using QuoteVersionPlan = CalvoVio.Model.DTO.QuoteVersionPlan;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity.Core.Mapping;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Transactions;
using System.IO;
using System.Xml;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for the web-service call log. Listing runs through stored procedures, single
    /// reads use LINQ over the context, and writes go through the base repository's AddNew, Update
    /// and Delete.
    /// </summary>
    public class WebServiceLogRepository : BaseRepository<WebServiceLog, CalvoVioDBContext>, IWebServiceLogRepository
    {
        #region Public Method

        /// <summary>
        /// Returns one page of log entries from dbo.GetAllWebServiceLog, filtered by email, action
        /// name, IP and status and sorted by SortName. currentPage and entryLimit are passed
        /// through unchanged, with no offset arithmetic here, so how pages are numbered and cut is
        /// decided entirely by the procedure.
        /// </summary>
        public IList<WebserviceLogModel> GetAllWebServiceLog(int currentPage, int entryLimit, string EmailAddress, string IPAddress, string Status, string ActionName, string SortName, string SortOrder)
        {
            int iSortOrder = 0;
            // Only the exact lower-case string "true" selects sort order 1. Null, "True" or any
            // other value gives 0.
            if (SortOrder == "true")
            {
                iSortOrder = 1;
            }
            else
            {
                iSortOrder = 0;
            }
            // Entity Framework names the positional values p0 to p10 in order. Worked example:
            // GetAllWebServiceLog(2, 25, "", "", "Error", "AddLead", "CreatedDate", "true") sends
            // @p0 "", @p3 "AddLead", @p4 "", @p6 "Error", @p7 "CreatedDate", @p8 1, @p9 2 and @p10
            // 25. Keep this order matched to the procedure's parameter list, because values are
            // bound by position, not by name.
            try
            {
                // Positions @p1, @p2 and @p5 always receive empty strings, so those procedure
                // filters are never driven from here. Page number and page size go last, as @p9
                // and @p10.
                var query = dataContext.Database.SqlQuery<WebserviceLogModel>("dbo.GetAllWebServiceLog @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10", EmailAddress, "", "", ActionName, IPAddress, "", Status, SortName, iSortOrder, currentPage, entryLimit);

                // The procedure's rows are copied field by field into new models. "count" is
                // carried over from the procedure result, unlike the single-row read below, which
                // has no count.
                List<WebserviceLogModel> result = query.Select(form => new WebserviceLogModel()
                {
                    count = form.count,
                    LogID = form.LogID, ActionName = form.ActionName,
                    CreatedDate = form.CreatedDate,
                    CustomMessage = form.CustomMessage,
                    EmailAddress = form.EmailAddress,
                    ErrorType = form.ErrorType,
                    IPAddress = form.IPAddress,
                    OriginalMessage = form.OriginalMessage,
                    Status = form.Status,
                    SystemMessage = form.SystemMessage,
                    UpdatedAt = form.UpdatedAt,
                    UpdatedUserID = form.UpdatedUserID
                }).ToList();

                // ToList has already run the procedure and read every row, so the returned list no
                // longer depends on an open reader. A page with no rows gives an empty list, not
                // null.
                return result;
            }
            catch (Exception ex)
            {
                // A new ErrorLogHandling is created for each failure. Every SaveError call in this
                // class passes an empty first argument and "System" as the second.
                ErrorLogHandling error = new ErrorLogHandling();
                // The stack trace and message are saved before the rethrow, because "throw ex"
                // restarts the exception's stack trace at this line.
                error.SaveError("", "System", "WebServiceLogRepository/GetAllWebServiceLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Web Service Log");
                throw ex;
            }
        }

        /// <summary>
        /// Returns the entry with the given LogID, or null when no row matches.
        /// </summary>
        public WebserviceLogModel GetWebserviceLogByWebserviceLogID(int logId)
        {
            // Only LogID is filtered on. FirstOrDefault takes at most one row, so the caller
            // always gets a single model or null, never a list.
            try
            {
                // The projection runs in the database. "count" is not set here, so it keeps its
                // default.
                var result = dataContext.WebServiceLogs.Where(form => form.LogID == logId).Select(form => new WebserviceLogModel()
                {
                    LogID = form.LogID,
                    ActionName = form.ActionName,
                    CreatedDate = form.CreatedDate,
                    CustomMessage = form.CustomMessage,
                    EmailAddress = form.EmailAddress,
                    ErrorType = form.ErrorType,
                    IPAddress = form.IPAddress,
                    OriginalMessage = form.OriginalMessage,
                    Status = form.Status,
                    SystemMessage = form.SystemMessage,
                    UpdatedAt = form.UpdatedAt,
                    UpdatedUserID = form.UpdatedUserID
                }).FirstOrDefault();

                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                // The source tag names this method. GetAllWebServiceLogList, by contrast, reuses
                // the paged listing's tag.
                error.SaveError("", "System", "WebServiceLogRepository/GetWebserviceLogByWebserviceLogID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WebserviceLog By WebserviceLogID");
                throw ex;
            }
        }

        /// <summary>
        /// Inserts a new log row and returns its LogID as it stands after AddNew. UpdatedAt and
        /// UpdatedUserID are not set on insert.
        /// </summary>
        public int AddNewWebserviceLog(WebserviceLogModel webserviceLogModel)
        {
            try
            {
                // A fresh entity is filled field by field from the model, so any value on the
                // model that is not copied below never reaches the insert.
                var webserviceLog = new WebServiceLog();
                // LogID is copied from the model. The value returned below is whatever the entity
                // holds once AddNew has run.
                webserviceLog.LogID = webserviceLogModel.LogID;
                webserviceLog.ActionName = webserviceLogModel.ActionName;
                // The creation time is stamped here in server local time, so any CreatedDate on
                // the model is ignored.
                webserviceLog.CreatedDate = DateTime.Now;
                webserviceLog.CustomMessage = webserviceLogModel.CustomMessage;
                webserviceLog.EmailAddress = webserviceLogModel.EmailAddress;
                webserviceLog.ErrorType = webserviceLogModel.ErrorType;
                // The IP address is stored exactly as given. The replay clean-up in
                // UpdateWebserviceLog later matches rows by exact string equality on this value.
                webserviceLog.IPAddress = webserviceLogModel.IPAddress;
                webserviceLog.OriginalMessage = webserviceLogModel.OriginalMessage;
                // Status is stored as the caller set it. A later replay through
                // UpdateWebserviceLog overwrites it with "Processed" or "Error".
                webserviceLog.Status = webserviceLogModel.Status;
                webserviceLog.SystemMessage = webserviceLogModel.SystemMessage;

                // AddNew comes from the base repository. A validation failure raised inside it
                // goes to the first catch below, and any other failure goes to the second.
                AddNew(webserviceLog);
                return webserviceLog.LogID;
            }
            catch (DbEntityValidationException ex)
            {
                // If EntityValidationErrors holds no entries, errorMessage stays empty and
                // SaveError receives an empty description.
                string errorMessage = string.Empty;

                // errorMessage is reassigned for each failing entity. Only the last entity's
                // header and property list reach the saved error.
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    // Example: one new WebServiceLog with two invalid properties produces the
                    // header 'Entity of type "WebServiceLog" in state "Added" has the following
                    // validation errors:', followed by two lines that each begin '- Property:'.
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                // The assembled validation text goes in the last argument, where the general
                // handler below passes a fixed description.
                error.SaveError("", "System", "WebServiceLogRepository/AddNewWebserviceLog", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessage);
                throw ex;
            }
            catch (Exception ex)
            {
                // Failures other than validation, such as a database error raised from AddNew, are
                // saved with a fixed description and the stack trace of the exception.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "WebServiceLogRepository/AddNewWebserviceLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WebserviceLog By AddNewWebserviceLog");
                throw ex;
            }
        }

        /// <summary>
        /// With flag false, this copies the model's fields onto the stored row and saves it. With
        /// flag true, it first replays the XML in OriginalMessage against the matching repository,
        /// then derives the row's fields and Status from the replay result.
        /// </summary>
        public bool UpdateWebserviceLog(WebserviceLogModel webserviceLogModel, bool flag)
        {
            // The row is loaded before the try block, so a failure in this query is not recorded
            // by the handlers below.
            var webserviceLog = dataContext.WebServiceLogs.FirstOrDefault(worklowobj => worklowobj.LogID == webserviceLogModel.LogID);
            // This one response object collects the result of every replayed item across all
            // branches. After a loop, it holds only the last item's outcome.
            ResponseAddQuoteVersionWebserviceModel StausQuoveVersion = new ResponseAddQuoteVersionWebserviceModel();

            // The outer try wraps both the replay path and the plain update path. The row lookup
            // above is the only database call outside it.
            try
            {
                // Replay path. Parsing, replaying, clean-up and the row update all run inside the
                // inner try, so their failures pass through the inner handlers before reaching the
                // outer ones.
                if (flag == true)
                {
                    // If no row has the model's LogID, webserviceLog is null. On this path the
                    // replay and its log entries still happen, and the failure surfaces only at
                    // the first assignment to the row after them.
                    try
                    {
                        // OriginalMessage must hold XML. A null message makes the StringReader
                        // constructor throw before anything is replayed.
                        StringReader strmQuote = new StringReader(webserviceLogModel.OriginalMessage);
                        DataSet dataSetQuote = new DataSet();
                        // DTDs are rejected and no resolver is set, so the XML cannot pull in
                        // external entities. Each element group becomes a DataTable, and Tables[0]
                        // is the first one read.
                        dataSetQuote.ReadXml(XmlReader.Create(strmQuote, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                        // Tables[0] throws when the XML produced no table at all, and that stops
                        // the replay before any branch runs.
                        string tablenameQuote = dataSetQuote.Tables[0].TableName;

                        // The action is chosen by a case-insensitive substring search over the
                        // whole message, and the first matching branch wins. "AddQuoteVersion"
                        // must be tested before "AddQuote", because any message that contains the
                        // first also contains the second.
                        if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddQuoteVersion".ToLower()))
                        {
                            // This branch assigns the result of AddQuoteVersionForWebServices
                            // directly to StausQuoveVersion, because it already returns that
                            // response type. The other branches copy fields across instead.
                            var objInter = new QuoteVersionRepository();
                            AddQuoteVersionRequest hrQuote = new AddQuoteVersionRequest();
                            List<AddQuoteVersionRequest> addQuoteVersionRequest = new List<AddQuoteVersionRequest>();
                            // Without an "addQuoteVersion" table, nothing is replayed here, and
                            // the response object keeps its initial empty values.
                            if (dataSetQuote.Tables.Contains("addQuoteVersion"))
                            {
                                // Unlike every other branch, this one reads its header rows from
                                // the table named addQuoteVersion rather than from Tables[0].
                                DataTable dtQuoteHeaderData = dataSetQuote.Tables["addQuoteVersion"];
                                // Each row of the header table becomes one AddQuoteVersionRequest
                                // through the DataTable ToList extension.
                                addQuoteVersionRequest = dtQuoteHeaderData.ToList<AddQuoteVersionRequest>();
                                // Example: two header rows and three QuoteVersionItem rows give
                                // two calls to AddQuoteVersionForWebServices, and each call
                                // carries all three items.
                                foreach (var itemQuote in addQuoteVersionRequest)
                                {
                                    // Every header row receives all rows of the QuoteVersionItem
                                    // table, not just its own, and the same holds for packages and
                                    // plans below. A message with several headers gives each one
                                    // the full child set.
                                    if (dataSetQuote.Tables.Contains("QuoteVersionItem"))
                                    {
                                        DataTable dtSourceQuoteVersionItem = dataSetQuote.Tables["QuoteVersionItem"];
                                        List<QuoteVersionItem> lstQuoteVersionItem = dtSourceQuoteVersionItem.ToList<QuoteVersionItem>();
                                        itemQuote.QuoteVersionItems = lstQuoteVersionItem;
                                    }
                                    // Packages and plans follow the same rule as items. If the
                                    // table is present, the header gets the full list. If it is
                                    // absent, the property is left untouched.
                                    if (dataSetQuote.Tables.Contains("QuoteVersionPackage"))
                                    {
                                        DataTable dtSoureQuoteVersionPackage = dataSetQuote.Tables["QuoteVersionPackage"];
                                        List<QuoteVersionPackage> lstQuoteVersionPackage = dtSoureQuoteVersionPackage.ToList<QuoteVersionPackage>();
                                        itemQuote.QuoteVersionPackages = lstQuoteVersionPackage;
                                    }
                                    if (dataSetQuote.Tables.Contains("QuoteVersionPlan"))
                                    {
                                        DataTable dtQuoteVersionPlanQuote = dataSetQuote.Tables["QuoteVersionPlan"];
                                        List<QuoteVersionPlan> lstQuoteVersionPlan = dtQuoteVersionPlanQuote.ToList<QuoteVersionPlan>();
                                        itemQuote.QuoteVersionPlans = lstQuoteVersionPlan;
                                    }
                                    // Each header is sent separately and logged right after it, so
                                    // earlier headers stay applied if a later one throws.
                                    StausQuoveVersion = objInter.AddQuoteVersionForWebServices(itemQuote, SessionHelper.UserID);
                                    // The argument order (email, custom message, system message,
                                    // action name, IP, error type) is the same in every branch, so
                                    // a change to SaveWebServiceLog's signature has to be repeated
                                    // in each of them.
                                    ErrorLogHandling errorLog = new ErrorLogHandling();
                                    // A log entry is written through ErrorLogHandling for each
                                    // replayed item, tagged with the caller's IP address as
                                    // reported by CommanHelper.
                                    errorLog.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                                }


                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddQuote".ToLower()))
                        {
                            RequestQuoteModel hrQuote = new RequestQuoteModel();
                            // The branch test covers element values as well as element names. A
                            // message for another action whose text contains "addquote" anywhere,
                            // even inside a field, is replayed here as a quote add.
                            IQuoteRepository objInter = new QuoteRepository();
                            // In this branch and those below, the first table in the message is
                            // taken as the request rows, whatever its name.
                            DataTable data = dataSetQuote.Tables[0];
                            // Each row of the first table becomes one RequestQuoteModel, and the
                            // loop replays them in table order.
                            List<RequestQuoteModel> lstQuote = data.ToList<RequestQuoteModel>();
                            // Rows are sent one at a time. If a later row throws, the quotes added
                            // for earlier rows stay added and logged, and the stored row is not
                            // updated.
                            foreach (var itemQuote in lstQuote)
                            {
                                // As with quote versions, every quote row is given all
                                // SourceRecordResponseCode rows in the message.
                                if (dataSetQuote.Tables.Contains("SourceRecordResponseCode"))
                                {
                                    DataTable dtSourceResponseQuote = dataSetQuote.Tables["SourceRecordResponseCode"];
                                    List<SourceRecordResponseCode> lstSourceRecordResponseCode = dtSourceResponseQuote.ToList<SourceRecordResponseCode>();
                                    itemQuote.SourceRecordResponseCodes = lstSourceRecordResponseCode;
                                }

                                var result_ResponseQuoteWebserviceModel = new ResponseQuoteWebserviceModel();
                                // The session user ID is passed, so the replay runs under whoever
                                // is signed in now. Nothing here passes along the user of the
                                // original call.
                                result_ResponseQuoteWebserviceModel = objInter.AddNewQuoteForWebservice(itemQuote, SessionHelper.UserID);
                                // The quote response is copied into the shared response object, so
                                // the status logic after the branches reads one shape for every
                                // action.
                                StausQuoveVersion.ActionName = result_ResponseQuoteWebserviceModel.ActionName;
                                StausQuoveVersion.CustomMessage = result_ResponseQuoteWebserviceModel.CustomMessage;
                                StausQuoveVersion.EmailAddress = result_ResponseQuoteWebserviceModel.EmailAddress;
                                StausQuoveVersion.ErrorType = result_ResponseQuoteWebserviceModel.ErrorType;
                                StausQuoveVersion.SystemMessage = result_ResponseQuoteWebserviceModel.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }


                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddRelation".ToLower()))
                        {

                            // Relation adds go to RelationRepository.AddNewRelationForWebservice,
                            // one call per row of the first table, with no child tables attached.
                            var objInter = new RelationRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestRelationModel> lstRelationQute = data.ToList<RequestRelationModel>();
                            foreach (var itemList in lstRelationQute)
                            {
                                var response = new ResponseRelationWebserviceModel();
                                // Five text fields of the response are copied. If the repository
                                // returned null, reading response.ActionName throws and the replay
                                // stops, with earlier rows already applied.
                                response = objInter.AddNewRelationForWebservice(itemList, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("UpdateRelation".ToLower()))
                        {
                            // UpdateRelation is reached only when the message contains none of
                            // "AddQuoteVersion", "AddQuote" and "AddRelation". Adds and updates
                            // share the same RequestRelationModel row type.
                            var objInter = new RelationRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestRelationModel> lstRelationQute = data.ToList<RequestRelationModel>();
                            foreach (var itemList in lstRelationQute)
                            {
                                var response = new ResponseRelationWebserviceModel();
                                // The update receives the same session user ID as the add path.
                                response = objInter.UpdateRelationForWebservice(itemList, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("UpdateQuote".ToLower()))
                        {
                            // UpdateQuote is tested after AddQuote, so a message that contains
                            // both words is replayed as an add.
                            var objInter = new QuoteRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestQuoteModel> lstQuote = data.ToList<RequestQuoteModel>();
                            foreach (var itemQuote in lstQuote)
                            {
                                // As in the add branch, every quote row receives all
                                // SourceRecordResponseCode rows when that table exists. When the
                                // table is absent, the property is not touched here.
                                if (dataSetQuote.Tables.Contains("SourceRecordResponseCode"))
                                {
                                    DataTable dtSourceResponse = dataSetQuote.Tables["SourceRecordResponseCode"];
                                    List<SourceRecordResponseCode> lstSourceRecordResponseCode = dtSourceResponse.ToList<SourceRecordResponseCode>();
                                    itemQuote.SourceRecordResponseCodes = lstSourceRecordResponseCode;
                                }
                                var result_ResponseQuoteWebserviceModel = new ResponseQuoteWebserviceModel();
                                // The quote update response is reduced to the same five fields as
                                // the add response before it is logged.
                                result_ResponseQuoteWebserviceModel = objInter.UpdateQuoteForWebservice(itemQuote, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = result_ResponseQuoteWebserviceModel.ActionName;
                                StausQuoveVersion.CustomMessage = result_ResponseQuoteWebserviceModel.CustomMessage;
                                StausQuoveVersion.EmailAddress = result_ResponseQuoteWebserviceModel.EmailAddress;
                                StausQuoveVersion.ErrorType = result_ResponseQuoteWebserviceModel.ErrorType;
                                StausQuoveVersion.SystemMessage = result_ResponseQuoteWebserviceModel.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("DeleteQuote".ToLower()))
                        {
                            // Delete rows are mapped to RequestDeleteQuoteModel, a request type
                            // separate from the one used for quote adds and updates.
                            var objInter = new QuoteRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestDeleteQuoteModel> lstRelationQute = data.ToList<RequestDeleteQuoteModel>();
                            foreach (var itemList in lstRelationQute)
                            {
                                var response = new ResponseWebserviceModel();
                                // Delete requests carry no user ID, unlike add and update.
                                response = objInter.DeleteQuoteForWebservice(itemList);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddSourceRecord".ToLower()))
                        {
                            // Source records are added through SourceRecordsRepository, one call
                            // per row. No SourceRecordResponseCode table is attached here, even
                            // when the message contains one.
                            var objInter = new SourceRecordsRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestSourceRecordModel> lstQuote = data.ToList<RequestSourceRecordModel>();
                            foreach (var itemList in lstQuote)
                            {
                                var response = new ResponseSourceRecordWebserviceModel();
                                response = objInter.AddNewSourceRecordForWebservice(itemList, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("UpdateSourceRecord".ToLower()))
                        {
                            RequestSourceRecordModel hrRelation = new RequestSourceRecordModel();
                            // This branch is reached only when no earlier keyword matched. Its
                            // rows reuse RequestSourceRecordModel from the add branch.
                            var objInter = new SourceRecordsRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestSourceRecordModel> lstSourceRecordModel = data.ToList<RequestSourceRecordModel>();
                            foreach (var itemSourceRecordModel in lstSourceRecordModel)
                            {
                                var response = new ResponseSourceRecordWebserviceModel();
                                response = objInter.UpdateSourceRecordForWebservice(itemSourceRecordModel, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("DeleteSourceRecord".ToLower()))
                        {
                            RequestDeleteSourceRecordModel hrQuote = new RequestDeleteSourceRecordModel();
                            // DeleteSourceRecordForWebservice takes the row alone, like the quote
                            // and lead deletes, and returns the plain ResponseWebserviceModel.
                            var objInter = new SourceRecordsRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestDeleteSourceRecordModel> lstRequestDeleteSourceRecordModel = data.ToList<RequestDeleteSourceRecordModel>();
                            foreach (var itemRequestDeleteSourceRecordModel in lstRequestDeleteSourceRecordModel)
                            {
                                var response = new ResponseWebserviceModel();
                                response = objInter.DeleteSourceRecordForWebservice(itemRequestDeleteSourceRecordModel);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }
                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddLead".ToLower()) && !webserviceLogModel.OriginalMessage.ToLower().Contains("AddLeadFile".ToLower()))
                        {
                            RequestLeadModel hrLead = new RequestLeadModel();
                            // The extra test in the condition keeps lead-file messages out of this
                            // branch, since "addleadfile" contains "addlead". Example: a message
                            // holding "AddLeadFile" skips this branch, fails the UpdateLead and
                            // DeleteLead tests, and lands in the AddLeadFile branch.
                            var objInter = new LeadRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestLeadModel> lstRequestLeadModel = data.ToList<RequestLeadModel>();
                            foreach (var itemRequestLeadModel in lstRequestLeadModel)
                            {
                                // Every lead row is given all SourceRecordResponseCode rows in the
                                // message.
                                if (dataSetQuote.Tables.Contains("SourceRecordResponseCode"))
                                {
                                    DataTable dtSourceResponseLead = dataSetQuote.Tables["SourceRecordResponseCode"];
                                    List<SourceRecordResponseCode> lstSourceRecordResponseCode = dtSourceResponseLead.ToList<SourceRecordResponseCode>();
                                    itemRequestLeadModel.SourceRecordResponseCodes = lstSourceRecordResponseCode;
                                }
                                var response = new ResponseLeadWebserviceModel();
                                // AddNewLeadForWebservice receives the row with its attached
                                // response codes and the session user ID.
                                response = objInter.AddNewLeadForWebservice(itemRequestLeadModel, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }
                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("UpdateLead".ToLower()))
                        {
                            RequestLeadModel hrLead = new RequestLeadModel();
                            // UpdateLead attaches SourceRecordResponseCode rows the same way
                            // AddLead does. The two branches differ only in the repository method
                            // they call.
                            var objInter = new LeadRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestLeadModel> lstRequestLeadModel = data.ToList<RequestLeadModel>();
                            foreach (var itemRequestLeadModel in lstRequestLeadModel)
                            {
                                if (dataSetQuote.Tables.Contains("SourceRecordResponseCode"))
                                {
                                    DataTable dtSourceResponseLead = dataSetQuote.Tables["SourceRecordResponseCode"];
                                    List<SourceRecordResponseCode> lstSourceRecordResponseCode = dtSourceResponseLead.ToList<SourceRecordResponseCode>();
                                    itemRequestLeadModel.SourceRecordResponseCodes = lstSourceRecordResponseCode;
                                }
                                var response = new ResponseLeadWebserviceModel();
                                response = objInter.UpdateLeadForWebservice(itemRequestLeadModel, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("DeleteLead".ToLower()))
                        {
                            RequestDeleteLeadModel hrLead = new RequestDeleteLeadModel();
                            // Lead deletes carry no response codes and no user ID. Each row of the
                            // first table becomes one RequestDeleteLeadModel.
                            var objInter = new LeadRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestDeleteLeadModel> lstRequestDeleteLeadModel = data.ToList<RequestDeleteLeadModel>();
                            foreach (var itemRequestDeleteLeadModel in lstRequestDeleteLeadModel)
                            {
                                var response = new ResponseWebserviceModel();
                                response = objInter.DeleteLeadForWebservice(itemRequestDeleteLeadModel);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddLeadFile".ToLower()))
                        {
                            RequestLeadFileModel hrLeadFile = new RequestLeadFileModel();
                            // Only messages that contain "AddLeadFile" and none of the keywords
                            // tested earlier arrive here. LeadFileRepository then adds each row of
                            // the first table.
                            var objInter = new LeadFileRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestLeadFileModel> lstRequestLeadFileModel = data.ToList<RequestLeadFileModel>();
                            foreach (var itemRequestLeadFileModel in lstRequestLeadFileModel)
                            {
                                var response = new ResponseLeadFileWebserviceModel();
                                response = objInter.AddNewLeadFileForWebservice(itemRequestLeadFileModel, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddFile".ToLower()))
                        {
                            // AddFile rows go to CommonRepository.AddNewFileForWebservice.
                            // "addleadfile" does not contain "addfile", so lead-file messages
                            // would not match this test even if the earlier branch were absent.
                            var objInter = new CommonRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestFileModel> lstRequestFileModel = data.ToList<RequestFileModel>();
                            foreach (var itemRequestFileModel in lstRequestFileModel)
                            {
                                var response = new ResponseFileWebserviceModel();
                                response = objInter.AddNewFileForWebservice(itemRequestFileModel, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }

                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddEquipment".ToLower()))
                        {
                            // Equipment rows are replayed through EquipmentRepository. This branch
                            // and the AddItem branch are the last two keywords tested.
                            var objInter = new EquipmentRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestEquipmentModel> lstRequestEquipmentModel = data.ToList<RequestEquipmentModel>();
                            foreach (var itemRequestEquipmentModel in lstRequestEquipmentModel)
                            {
                                var response = new ResponseEquipmentWebserviceModel();
                                response = objInter.AddNewEquipmentForWebservice(itemRequestEquipmentModel, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }
                        }
                        else if (webserviceLogModel.OriginalMessage.ToLower().Contains("AddItem".ToLower()))
                        {
                            // AddItem is tested last, so a message that also contains any earlier
                            // keyword never reaches ItemRepository. A message that matches no
                            // keyword skips every branch and goes straight to the clean-up below,
                            // with the response object still as created.
                            var objInter = new ItemRepository();
                            DataTable data = dataSetQuote.Tables[0];
                            List<RequestItemModel> lstRequestItemModel = data.ToList<RequestItemModel>();
                            foreach (var itemRequestItemModel in lstRequestItemModel)
                            {
                                var response = new ResponseItemWebserviceModel();
                                response = objInter.AddNewItemForWebservice(itemRequestItemModel, SessionHelper.UserID);
                                StausQuoveVersion.ActionName = response.ActionName;
                                StausQuoveVersion.CustomMessage = response.CustomMessage;
                                StausQuoveVersion.EmailAddress = response.EmailAddress;
                                StausQuoveVersion.ErrorType = response.ErrorType;
                                StausQuoveVersion.SystemMessage = response.SystemMessage;
                                ErrorLogHandling error = new ErrorLogHandling();
                                error.SaveWebServiceLog(StausQuoveVersion.EmailAddress, StausQuoveVersion.CustomMessage, StausQuoveVersion.SystemMessage, StausQuoveVersion.ActionName, CommanHelper.GetIPAddress(), StausQuoveVersion.ErrorType);
                            }
                        }

                        // The log is re-read after the replay, so this lookup can see the entries
                        // written during it. The one with the highest LogID for the current
                        // caller's IP is the one removed further down.
                        IWebServiceLogRepository webServiceLogRepository = new WebServiceLogRepository();
                        // The filtering and ordering below run over this in-memory list, not in
                        // SQL.
                        var result = webServiceLogRepository.GetAllWebServiceLogList().ToList();
                        // GetIPAddress is called once per entry inside the lambda. The comparison
                        // is exact, case-sensitive string equality, so only identical IP text
                        // matches.
                        var ResultIP = result.Where(f => f.IPAddress == CommanHelper.GetIPAddress()).ToList();
                        // Sorting by LogID ascending makes LastOrDefault pick the newest entry. It
                        // is null when this IP has no entries at all.
                        var resulttemp = ResultIP.OrderBy(f => f.LogID).ToList();
                        // Nothing ties this entry to the replay. If no row was replayed, the
                        // newest entry for this IP from before the replay is the one selected.
                        var WebLogTure = resulttemp.LastOrDefault();

                        // The action, messages and error type now describe only the last replayed
                        // item. Example: if three rows were replayed and the second failed, the
                        // row still shows the third row's outcome.
                        webserviceLog.ActionName = StausQuoveVersion.ActionName;
                        webserviceLog.CustomMessage = StausQuoveVersion.CustomMessage;
                        webserviceLog.EmailAddress = StausQuoveVersion.EmailAddress;
                        webserviceLog.ErrorType = StausQuoveVersion.ErrorType;
                        // IP address and original message come from the model, not from the replay
                        // result, so the row still points at the request as first received.
                        webserviceLog.IPAddress = webserviceLogModel.IPAddress;
                        webserviceLog.OriginalMessage = webserviceLogModel.OriginalMessage;

                        // The status is decided by a case-insensitive search for "successfully" in
                        // the last response's CustomMessage. Any other text marks the row "Error".
                        if (StausQuoveVersion.CustomMessage.ToLower().Contains("successfully"))
                        {
                            // Example: a CustomMessage of "Quote Added Successfully" lowercases to
                            // a match and gives "Processed", while "Quote not found" gives
                            // "Error". If no branch ran and CustomMessage is null, the ToLower
                            // call in the test throws before Status is set.
                            webserviceLog.Status = "Processed";
                        }

                        else
                        {
                            webserviceLog.Status = "Error";
                        }

                        // SystemMessage also comes from the last replayed item, like the other
                        // response fields above.
                        webserviceLog.SystemMessage = StausQuoveVersion.SystemMessage;
                        // UpdatedAt uses server local time, the same clock AddNewWebserviceLog
                        // uses for CreatedDate.
                        webserviceLog.UpdatedAt = DateTime.Now;
                        // UpdatedUserID comes from the session. Convert.ToInt32 gives 0 for null.
                        webserviceLog.UpdatedUserID = Convert.ToInt32(SessionHelper.UserID);
                        // The replayed row is saved first, and only then is the newest same-IP
                        // entry deleted.
                        Update(webserviceLog);

                        // The deletion runs through the separate repository instance created
                        // above. This method returns true whether or not a row was removed.
                        if (WebLogTure != null)
                            webServiceLogRepository.DeleteWebserviceLog(WebLogTure.LogID);

                        // Returning inside the replay branch keeps the plain copy below from
                        // overwriting the replay's result on the same row.
                        return true;
                    }

                    catch (DbEntityValidationException ex)
                    {
                        string errorMessage = string.Empty;

                        // As in AddNewWebserviceLog, only the last failing entity's details
                        // survive in errorMessage.
                        foreach (var entityValidationErrors in ex.EntityValidationErrors)
                        {
                            errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                            foreach (var validationError in entityValidationErrors.ValidationErrors)
                            {
                                errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                        validationError.PropertyName, validationError.ErrorMessage);
                            }
                        }

                        // The source tag matches the outer handler's, so both saved copies of one
                        // validation failure carry identical tags.
                        ErrorLogHandling error = new ErrorLogHandling();
                        error.SaveError("", "System", "WebServiceLogRepository/UpdateWebserviceLog", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessage);
                        // The rethrow is caught again by the outer handler for this exception
                        // type, so the same validation failure is saved a second time.
                        throw ex;
                    }

                    catch (Exception ex)
                    {
                        // Other replay failures are rethrown unlogged here. The outer general
                        // handler then records them once.
                        throw ex;
                    }
                }

                // Plain update path, taken when flag is false: Status and every text field come
                // straight from the model.
                webserviceLog.ActionName = webserviceLogModel.ActionName;
                // If no row had the model's LogID, webserviceLog is null and the assignment just
                // above has already thrown. The general handler below records that failure.
                webserviceLog.CustomMessage = webserviceLogModel.CustomMessage;
                webserviceLog.EmailAddress = webserviceLogModel.EmailAddress;
                webserviceLog.ErrorType = webserviceLogModel.ErrorType;
                webserviceLog.IPAddress = webserviceLogModel.IPAddress;
                webserviceLog.OriginalMessage = webserviceLogModel.OriginalMessage;
                // On this path Status is taken from the model as given, so a caller can set
                // "Processed" or "Error" directly without any replay.
                webserviceLog.Status = webserviceLogModel.Status;
                webserviceLog.SystemMessage = webserviceLogModel.SystemMessage;
                // UpdatedAt and UpdatedUserID are restamped on every plain update, whatever values
                // the model holds for them.
                webserviceLog.UpdatedAt = DateTime.Now;
                webserviceLog.UpdatedUserID = Convert.ToInt32(SessionHelper.UserID);
                Update(webserviceLog);
                // The method has no false result. Every failure surfaces as an exception after it
                // has been logged.
                return true;
            }

            catch (DbEntityValidationException ex)
            {
                // Validation failures raised by Update on the plain path arrive here, and so do
                // those rethrown from the replay path.
                string errorMessage = string.Empty;

                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    errorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        errorMessage += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"",
                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "WebServiceLogRepository/UpdateWebserviceLog", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessage);
                throw ex;
            }

            catch (Exception ex)
            {
                // XML parse errors, an empty table collection and repository failures from the
                // replay all end up here, together with any other failure on the plain path.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "WebServiceLogRepository/UpdateWebserviceLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get WebserviceLog By UpdateWebserviceLog");
                throw ex;
            }
        }

        /// <summary>
        /// Removes the row with the given LogID. It returns false, and changes nothing, when no row
        /// matches.
        /// </summary>
        public bool DeleteWebserviceLog(int logID)
        {
            try
            {
                // GetBy is the base repository's single-row lookup by predicate. The null test
                // below handles the case where nothing matches.
                var webserviceLog = GetBy(wf => wf.LogID == logID);
                if (webserviceLog != null)
                {
                    // Removal is handed to the base repository's Delete. On the replay path this
                    // receives the newest LogID found for the caller's IP.
                    Delete(webserviceLog);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError("", "System", "WebServiceLogRepository/DeleteWebserviceLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete WebserviceLog");
                throw ex;
            }
        }

        /// <summary>
        /// Returns every log entry through the parameterless procedure. It is used by the replay
        /// above to find the newest entry for an IP, which loads the whole log into memory.
        /// </summary>
        public IList<WebserviceLogModel> GetAllWebServiceLogList()
        {
            try
            {
                // The procedure takes no parameters, so no filter, sort or page is applied by this
                // call.
                var query = dataContext.Database.SqlQuery<WebserviceLogModel>("dbo.GetAllWebServiceLogList");

                // SqlQuery matches the procedure's columns to WebserviceLogModel properties by
                // name. Each row is then copied into a new model, including count.
                List<WebserviceLogModel> result = query.Select(form => new WebserviceLogModel()
                {
                    count = form.count,
                    LogID = form.LogID,
                    ActionName = form.ActionName,
                    CreatedDate = form.CreatedDate,
                    CustomMessage = form.CustomMessage,
                    EmailAddress = form.EmailAddress,
                    ErrorType = form.ErrorType,
                    IPAddress = form.IPAddress,
                    OriginalMessage = form.OriginalMessage,
                    Status = form.Status,
                    SystemMessage = form.SystemMessage,
                    UpdatedAt = form.UpdatedAt,
                    UpdatedUserID = form.UpdatedUserID
                }).ToList();

                // An empty log gives an empty list, not null, so the replay's LastOrDefault simply
                // yields null.
                return result;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                // This uses the same source tag and message as the paged GetAllWebServiceLog, so
                // saved errors from the two methods look alike.
                error.SaveError("", "System", "WebServiceLogRepository/GetAllWebServiceLog", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Web Service Log");
                throw ex;
            }
        }

        #endregion Public Method
    }
}
