/*
 * Reads, creates and updates the interaction records kept against a quote, and builds the
 * Flowmailer delivery-event list shown for one interaction. GetAllQuoteInteraction loads a quote's
 * interactions through a stored procedure and caches the list under "GetAllQuoteInteraction_" plus
 * the quote ID. The two add methods and the update method write through the base repository's
 * AddNew or Update, then remove that same key so the next read goes back to the database.
 * AddNewQuoteInteraction also parses a reminder date string, strips script blocks from the
 * remarks, and copies status and reminder date onto the parent quote before saving. Errors go to
 * ErrorLogHandling. The two readers rethrow, the Flowmailer method returns null, and the writers
 * return 0 on entity validation errors and rethrow anything else without logging.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The dataContext, AddNew and Update used below come from BaseRepository, which is bound here
    /// to the QuoteInteraction entity and CalvoVioDBContext.
    /// </summary>
    public class QuoteInteractionRepository : BaseRepository<QuoteInteraction, CalvoVioDBContext>, IQuoteInteractionRepository
    {
        /// <summary>
        /// Every cache read, write and removal in this class goes through this one field. The list
        /// read in GetAllQuoteInteraction and the removals after each write therefore act on the
        /// same provider and the same key text.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// The id is the quote ID, because the writers remove "GetAllQuoteInteraction_" + QuoteID
        /// to clear what this method stores. A cache hit returns before any database work. A miss
        /// runs the procedure and may store the result.
        /// </summary>
        public IList<QuoteInteractionModel> GetAllQuoteInteraction(int id)
        {
            try
            {
                var systemConstraintRepo = new SystemConstraintRepository();
                //GetApplicationTimeZone
                var getTimeZone = systemConstraintRepo.GetTimeZoneBySystemConstraintByTypeAndNameForFlowmailer("ApplicationTimeZone", "ApplicationTimeZone");
                if (getTimeZone != null)
                {
                    string offset = getTimeZone.UTCOffset;
                    var teststr = offset.Split(':');
                }

                TranslatorHelper helper = new TranslatorHelper();
                // The resources are loaded into a list once, so the two lookups below search the
                // same in-memory list instead of calling the helper twice.
                var resources = helper.GetAllResources().ToList();
                string keysubject = "Common.EmailSentSuccessfullyWithMessage";
                // The lookup matches the resource name exactly and takes the first value. A
                // missing key and an empty value both fall back to the English text below.
                var subjectr = resources.Where(i => i.Name == keysubject).Select(i => i.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(subjectr))
                {
                    subjectr = "An Email has been sent with subject:";
                }
                string keyAttachmentFile = "Common.WithFileAttachment";
                // The attachment phrase is looked up the same way as the subject phrase, with its
                // own English fallback when the key is missing or its value is empty.
                var fileAttchementr = resources.Where(i => i.Name == keyAttachmentFile).Select(i => i.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(fileAttchementr))
                {
                    fileAttchementr = "with Attachment:";
                }
                List<QuoteInteractionModel> listquoteinteraction = new List<QuoteInteractionModel>();
                string toqueryinteractioncache = "";
                // For quote 42 the key is "GetAllQuoteInteraction_42". It must stay identical to
                // the strings passed to cacheProvider.Remove in the three write methods, or the
                // writers stop clearing this entry.
                toqueryinteractioncache = "GetAllQuoteInteraction_" + id;
                // Two switches control storing a result. One is a global disable flag. The other
                // is the DisableCacheByKey app setting, which is matched against the key prefix
                // further down.
                bool disablecache = CommanMethods.IsDisableCache();
                string keyscache = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // On a hit the stored object is cast straight back to List<QuoteInteractionModel>.
                // That cast holds because the only Set for this key, further down, stores that
                // exact type.
                if (cacheProvider.IsSet(toqueryinteractioncache))
                {
                    listquoteinteraction = (List<QuoteInteractionModel>)cacheProvider.Get(toqueryinteractioncache);
                    return listquoteinteraction;
                }
                else
                {
                    // The quote ID and the two localized phrases go to the procedure as @p0, @p1
                    // and @p2. The first ToList runs the query, so the mapping to
                    // QuoteInteractionModel happens in memory on the returned rows.
                    var data = dataContext.ShowQuoteInteractions.SqlQuery("dbo.GetAllQuoteInteractions @p0,@p1,@p2", id, subjectr, fileAttchementr).ToList().Select(quoteinteraction => new QuoteInteractionModel()
                    {
                        QuoteInteractionID = quoteinteraction.QuoteInteractionID,
                        QuoteID = quoteinteraction.QuoteID,
                        Remarks = quoteinteraction.Remarks,
                        Status = quoteinteraction.Status,
                        StatusName = quoteinteraction.StatusName,
                        ReminderDate = quoteinteraction.ReminderDate,
                        CreatedUser = quoteinteraction.CreatedUser,
                        DisplayName = quoteinteraction.DisplayName,
                        UpdatedUser = quoteinteraction.UpdatedUser,
                        CreatedAt = quoteinteraction.CreatedAt,
                        UpdatedAt = quoteinteraction.UpdatedAt,
                        SubjectText = quoteinteraction.SubjectText,
                        QuoteToEmail = quoteinteraction.QuoteToEmail,
                        QuoteCCEmail = quoteinteraction.QuoteCCEmail,
                        QuoteBCCEmail = quoteinteraction.QuoteBCCEmail,
                        QuoteFromEmail = quoteinteraction.QuoteFromEmail,
                        LastStatus = quoteinteraction.LastStatus, CancellationReasonName = quoteinteraction.CancellationReasonName,
                        FlowmailerMessageID = quoteinteraction.FlowmailerMessageID,
                        IsFlowmailer = quoteinteraction.IsFlowmailer,
                        FileAttachmentName = quoteinteraction.FileAttachmentName
                    }).ToList(); ;
                    listquoteinteraction = data;
                    // When caching is disabled the list is still returned. It is just not stored,
                    // so every call reaches the database.
                    if (disablecache == false)
                    {
                        // The prefix is rebuilt from the key. "GetAllQuoteInteraction_42" splits
                        // on '_' into "GetAllQuoteInteraction" and "42", and the prefix becomes
                        // "GetAllQuoteInteraction_".
                        var keys = toqueryinteractioncache.Split('_');
                        string key = keys[0].ToString() + "_";
                        // The test is a case-insensitive substring check against the whole
                        // setting. A value such as "getallquoteinteraction_,Other_" contains the
                        // prefix, so nothing is stored for any quote.
                        if (!keyscache.ToLower().Contains(key.ToLower()))
                        {
                            // The list is stored with 1440 as the lifetime argument, in whatever
                            // unit CacheProvider.Set uses. It stays until then or until a write
                            // method removes this key.
                            cacheProvider.Set(toqueryinteractioncache, listquoteinteraction, 1440);
                        }
                    }
                    return listquoteinteraction;
                }
            }
            catch (Exception ex)
            {
                //saving to System Error Logs
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                // The error is logged with this method's name and then rethrown, so callers still
                // see the failure.
                objErrorLogHandling.SaveError("", "System", "QuoteInteractionRepository/GetAllQuoteInteraction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Quote Interaction");
                throw ex;
            }
        }
        /// <summary>
        /// Returns one interaction by its own ID, or null when no row has that ID. Unlike the list
        /// method it reads the table directly, with no cache, and leaves SubjectText, DisplayName
        /// and LastStatus unset.
        /// </summary>
        public QuoteInteractionModel GetQuoteIntractionByQuoteIntractionID(int intractionId)
        {
            QuoteInteractionModel quoteinteractionList;
            try
            {

                // StatusName comes from a nested lookup on the Status table inside the same query.
                // If no Status row has the interaction's Status id, StatusName is null while
                // Status keeps its value.
                quoteinteractionList = (from quoteinteraction in dataContext.QuoteInteractions
                                        where quoteinteraction.QuoteInteractionID == intractionId
                                        select new QuoteInteractionModel()
                                        {
                                            QuoteInteractionID = quoteinteraction.QuoteInteractionID,
                                            QuoteID = quoteinteraction.QuoteID,
                                            Remarks = quoteinteraction.Remarks,
                                            Status = quoteinteraction.Status,
                                            StatusName = dataContext.Status.Where(s => s.Id == quoteinteraction.Status).Select(s => s.Name).FirstOrDefault(),
                                            ReminderDate = quoteinteraction.ReminderDate,
                                            CreatedUser = quoteinteraction.CreatedUser,
                                            UpdatedUser = quoteinteraction.UpdatedUser,
                                            CreatedAt = quoteinteraction.CreatedAt,
                                            UpdatedAt = quoteinteraction.UpdatedAt,
                                            QuoteToEmail = quoteinteraction.QuoteToEmail,
                                            QuoteBCCEmail = quoteinteraction.QuoteBCCEmail,
                                            QuoteCCEmail = quoteinteraction.QuoteCCEmail,
                                            QuoteFromEmail = quoteinteraction.QuoteFromEmail,
                                            CancellationReasonName = quoteinteraction.CancellationReasonName,
                                            FlowmailerMessageID = quoteinteraction.FlowmailerMessageID,
                                            IsFlowmailer = quoteinteraction.IsFlowmailer,
                                            FileAttachmentName = quoteinteraction.FileAttachmentName
                                        }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                //saving to System Error Logs
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteInteractionRepository/GetQuoteIntractionByQuoteIntractionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Quote Intraction By Quote Intraction ID");
                throw ex;
            }
            return quoteinteractionList;
        }

        /// <summary>
        /// Returns the delivery events for one interaction, always followed by a PROCESSED entry
        /// and a SUBMITTED entry. When no events exist, those two placeholders are the whole list.
        /// Any exception gives null instead of a throw.
        /// </summary>
        public List<FlowmailerInteractionModel> GetQuoteFlowmailerIntractionByQuoteIntractionID(int intractionId, string flowmailerMessageID)
        {
            List<FlowmailerInteractionModel> listquoteflowmailerinteraction;
            try
            {
                // The interaction ID is passed to the procedure as a string.
                string quoteinteractionId = Convert.ToString(intractionId);
                //Check in database if there is any record for this quote interaction then only call Flowmailer
                int quoteFlowmailerCount = 0;
                // The gate counts log rows by Flowmailer message ID, not by interaction ID. The
                // procedure, which is keyed by interaction ID, only runs when at least one log row
                // carries this message ID.
                quoteFlowmailerCount = dataContext.FlowmailerMessageLogs.Where(f => f.FlowmailerMessageID == flowmailerMessageID).Count();
                if (quoteFlowmailerCount > 0)
                {
                    // As in the list method, ToList runs the procedure before the rows are mapped
                    // in memory to FlowmailerInteractionModel.
                    var data = dataContext.FlowmailerInteractionDatas.SqlQuery("dbo.GetQuoteFlowmailerInteraction @p0", quoteinteractionId).ToList().Select(qut => new FlowmailerInteractionModel()
                    {
                        ClassName=qut.ClassName,
                        FlowmailerEventID=qut.FlowmailerEventID,
                        FlowmailerMessageLogID = qut.FlowmailerMessageLogID,
                        FlowmailerMessageID = qut.FlowmailerMessageID, KeyFiled=qut.KeyFiled,KeyValue=qut.KeyValue,LinkName=qut.LinkName,
                        LinkTarget=qut.LinkTarget,recipientAddress=qut.recipientAddress,senderAddress=qut.senderAddress,Snippet=qut.Snippet,
                        status=qut.status,ReceivedAt=qut.ReceivedAt,subject=qut.subject
                    }).ToList();
                    List<FlowmailerInteractionModel> listquoteflowmailerinter = null;
                    listquoteflowmailerinter = data;
                    // When the procedure returns no rows, the two placeholder events are returned
                    // as if no events were logged.
                    if (listquoteflowmailerinter.Count == 0)
                    {
                        // The placeholders get log IDs 1 and 2, an empty event ID, no received
                        // time, and the message ID the caller passed in. Index 0 becomes PROCESSED
                        // and index 1 becomes SUBMITTED.
                        for (int i = 0; i < 2; i++)
                        {
                            FlowmailerInteractionModel objquoteflowmailerInter = new FlowmailerInteractionModel();
                            objquoteflowmailerInter.ClassName = null;
                            objquoteflowmailerInter.FlowmailerEventID = "";
                            objquoteflowmailerInter.FlowmailerMessageLogID = i + 1;
                            objquoteflowmailerInter.FlowmailerMessageID = flowmailerMessageID;
                            objquoteflowmailerInter.ReceivedAt = null;
                            objquoteflowmailerInter.status = i == 0 ? "PROCESSED" : "SUBMITTED";
                            listquoteflowmailerinter.Add(objquoteflowmailerInter);
                        }
                        return listquoteflowmailerinter;
                    }
                    if (listquoteflowmailerinter != null)
                    {
                        //Add first processed and second submitted.
                        for (int i = 0; i < 2; i++)
                        {
                            FlowmailerInteractionModel objquoteflowmailerInter = new FlowmailerInteractionModel();
                            objquoteflowmailerInter.ClassName = null;
                            // The event ID, message ID and received time are copied from the first
                            // row; an empty result was answered above, so row zero exists.
                            objquoteflowmailerInter.FlowmailerEventID = listquoteflowmailerinter[0].FlowmailerEventID;
                            // The log IDs count down from the last row's ID. If the last row has
                            // log ID 57, the PROCESSED entry gets 56 and the SUBMITTED entry gets
                            // 55. Both are appended after all real rows.
                            objquoteflowmailerInter.FlowmailerMessageLogID = listquoteflowmailerinter[listquoteflowmailerinter.Count - 1].FlowmailerMessageLogID - (i + 1);
                            objquoteflowmailerInter.FlowmailerMessageID = listquoteflowmailerinter[0].FlowmailerMessageID;
                            // Both added entries carry the first row's received time, so they sort
                            // alongside that event if a caller orders by time.
                            objquoteflowmailerInter.ReceivedAt = listquoteflowmailerinter[0].ReceivedAt;
                            if (i == 0)
                            {
                                objquoteflowmailerInter.status = "PROCESSED";
                            }
                            else
                            {
                                objquoteflowmailerInter.status = "SUBMITTED";
                            }
                            listquoteflowmailerinter.Add(objquoteflowmailerInter);
                        }
                        // The result is the real rows followed by the two derived entries, in that
                        // order.
                        listquoteflowmailerinteraction = listquoteflowmailerinter;
                    }
                    else
                    {
                        listquoteflowmailerinteraction = listquoteflowmailerinter;
                    }
                }
                else
                {
                    // With no log rows for the message ID, the same two placeholders as the
                    // empty-result case are built without calling the procedure.
                    List<FlowmailerInteractionModel> listquoteflowmailerinter = new List<FlowmailerInteractionModel>();
                    //Add first processed and second submitted.
                    for (int i = 0; i < 2; i++)
                    {
                        FlowmailerInteractionModel objquoteflowmailerInter = new FlowmailerInteractionModel();
                        objquoteflowmailerInter.ClassName =null;
                        objquoteflowmailerInter.FlowmailerEventID = "";
                        objquoteflowmailerInter.FlowmailerMessageLogID = i + 1;
                        objquoteflowmailerInter.FlowmailerMessageID = flowmailerMessageID;
                        objquoteflowmailerInter.ReceivedAt = null;
                        if (i == 0)
                        {
                            objquoteflowmailerInter.status = "PROCESSED";
                        }
                        else
                        {
                            objquoteflowmailerInter.status = "SUBMITTED";
                        }
                        listquoteflowmailerinter.Add(objquoteflowmailerInter);
                    }
                    listquoteflowmailerinteraction = listquoteflowmailerinter;
                }
            }
            catch (Exception ex)
            {
                //saving to System Error Logs
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteInteractionRepository/GetQuoteFlowmailerIntractionByQuoteIntractionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get QuoteFlowmailer Intraction By QuoteIntractionID");
                // After logging, null is returned instead of the exception, so callers must handle
                // a null list as the failure case.
                listquoteflowmailerinteraction = null;
            }
            return listquoteflowmailerinteraction;
        }

        /// <summary>
        /// Returns the new interaction's ID, or 0 when Entity Framework rejects the entity on
        /// validation. Along with the insert it updates the parent quote's status, reminder date
        /// and audit fields, all saved by one SaveChanges.
        /// </summary>
        public int AddNewQuoteInteraction(QuoteInteractionModel quoteinteractionModel)
        {
            try
            {
                // The string is parsed only when it is non-empty. Otherwise the ReminderDate
                // already on the model is kept as it came in.
                if (!string.IsNullOrEmpty(quoteinteractionModel.stringReminderDate))
                {
                    try
                    {
                        // The date is first read as day-month-year with its first three
                        // dash-separated parts in their given order, or by DateTime.Parse when it
                        // does not fit that form. If that throws, the first two parts are swapped,
                        // so "05-13-2024" is then read as day 13 of May. A string with fewer than
                        // three parts fails both times, and the error goes on to the outer handler.
                        var datearray = quoteinteractionModel.stringReminderDate.Split('-');
                        var stringReminderDateStart = datearray[0] + "-" + datearray[1] + "-" + datearray[2];
                        // The exact format takes one- or two-digit day and month, so "5-3-2024"
                        // and "05-03-2024" both give 5 March 2024. The DateTime.Parse fallback
                        // reads the rebuilt text with the current culture.
                        quoteinteractionModel.ReminderDate = DateTime.TryParseExact(stringReminderDateStart, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(stringReminderDateStart);
                    }
                    catch
                    {
                        var datearray = quoteinteractionModel.stringReminderDate.Split('-');
                        var stringReminderDateStart = datearray[1] + "-" + datearray[0] + "-" + datearray[2];
                        // The swapped retry also parses with the current culture. If it throws,
                        // the exception leaves this catch and reaches the outer handlers.
                        quoteinteractionModel.ReminderDate = DateTime.Parse(stringReminderDateStart);
                    }
                }
                if (quoteinteractionModel.Remarks != null)
                {
                    // The pattern is non-greedy, so each opening tag through its nearest closing
                    // tag becomes a single space. "a<script>x</script>b" becomes "a b", and text
                    // between two script blocks is kept.
                    var regex = new Regex(@"<script[^>]*>[\s\S]*?</script>");
                    quoteinteractionModel.Remarks = regex.Replace(quoteinteractionModel.Remarks, " ");
                }

                // A new entity is filled from the model. Unlike the update method, the address
                // fields come from the model, with the empty-string rule applied below.
                QuoteInteraction quoteinteraction = new QuoteInteraction();
                quoteinteraction.QuoteInteractionID = quoteinteractionModel.QuoteInteractionID;
                quoteinteraction.QuoteID = quoteinteractionModel.QuoteID;
                quoteinteraction.Remarks = quoteinteractionModel.Remarks;
                quoteinteraction.CancellationReasonName= quoteinteractionModel.CancellationReasonName;
                quoteinteraction.Status = quoteinteractionModel.Status;
                quoteinteraction.ReminderDate = quoteinteractionModel.ReminderDate;
                quoteinteraction.CreatedUser = quoteinteractionModel.CreatedUser;
                quoteinteraction.UpdatedUser = quoteinteractionModel.UpdatedUser;
                quoteinteraction.SubjectText = quoteinteractionModel.SubjectText;
                quoteinteraction.FlowmailerMessageID = quoteinteractionModel.FlowmailerMessageID;
                quoteinteraction.IsFlowmailer = quoteinteractionModel.IsFlowmailer;
                quoteinteraction.FileAttachmentName = quoteinteractionModel.FileAttachmentName;
                // Each address field maps an empty string to null. A null stays null and any other
                // value, including whitespace, is copied as given. The same rule is applied to
                // From, BCC, CC and To.
                if (quoteinteractionModel.QuoteFromEmail == "")
                {
                    quoteinteraction.QuoteFromEmail = null;

                }
                else
                {
                    quoteinteraction.QuoteFromEmail = quoteinteractionModel.QuoteFromEmail;
                }
                if (quoteinteractionModel.QuoteBCCEmail=="")
                {
                    quoteinteraction.QuoteBCCEmail = null;
                }
                else
                {
                    quoteinteraction.QuoteBCCEmail = quoteinteractionModel.QuoteBCCEmail;
                }
                if(quoteinteractionModel.QuoteCCEmail=="")
                {
                    quoteinteraction.QuoteCCEmail = null;
                }
                else
                {
                    quoteinteraction.QuoteCCEmail = quoteinteractionModel.QuoteCCEmail;
                }
                if(quoteinteractionModel.QuoteToEmail=="")
                {
                    quoteinteraction.QuoteToEmail = null;
                }
                else
                {
                    quoteinteraction.QuoteToEmail = quoteinteractionModel.QuoteToEmail;
                }
                // CreatedAt is the server's local time at the moment of the add, not a value taken
                // from the model.
                quoteinteraction.CreatedAt = System.DateTime.Now;
                AddNew(quoteinteraction);
                var quoteid = quoteinteraction.QuoteID;
                // This clears the cached list for the interaction's quote, so the next
                // GetAllQuoteInteraction for that quote rebuilds it from the procedure.
                cacheProvider.Remove("GetAllQuoteInteraction_" + quoteinteraction.QuoteID);

                //update quote Last Status and Reminder date
                var quote = dataContext.Quotes.Where(quoteobj => quoteobj.QuoteID == quoteinteractionModel.QuoteID).FirstOrDefault();
                quote.QuoteID = quoteinteractionModel.QuoteID;

                // A null or zero status leaves the quote's current status untouched. Any other
                // value replaces it.
                if (quoteinteractionModel.Status.HasValue && quoteinteractionModel.Status != 0)
                {
                    quote.StatusID = quoteinteractionModel.Status;
                }
                // The quote's reminder date changes only when the interaction has one, whether it
                // came with the model or was just parsed from the string.
                if (quoteinteractionModel.ReminderDate.HasValue)
                {
                    quote.ReminderDate = quoteinteractionModel.ReminderDate;
                }
                // The quote's updater is the session user, not the UpdatedUser on the model.
                quote.UpdatedUser = SessionHelper.UserID;
                quote.UpdatedAt = System.DateTime.Now;
                //SaveChanges
                dataContext.SaveChanges();
                // The ID is read after SaveChanges, when Entity Framework has written back any
                // store-generated key for the new row.
                var intractionId = quoteinteraction.QuoteInteractionID;
                return intractionId;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    // The text opens with the entity type and state, for example: Entity of type
                    // "QuoteInteraction" in state "Added" has the following validation errors:
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each property error goes on its own line in the form - Property: "Name",
                        // Error: "message".
                        outputLines = outputLines + System.Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }
                }
                //saving to System Error Logs
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteInteractionRepository/AddNewQuoteInteraction", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // A return of 0 is this method's failure signal, and the validation details are in
                // the error log rather than in an exception.
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown here without being written
                // to the error log.
                throw ex;
            }
        }

        /// <summary>
        /// Builds a new entity from the model and passes it to Update. The four address fields,
        /// CreatedAt and IsFlowmailer are taken from the stored record when it exists.
        /// </summary>
        public int UpdateQuoteInteractionById(QuoteInteractionModel quoteinteractionModel)
        {
            try
            {
                // The stored row is read with AsNoTracking, so the context does not already track
                // an entity with this key when the new instance is passed to Update.
                var storedinteraction = dataContext.QuoteInteractions.AsNoTracking().Where(q => q.QuoteInteractionID == quoteinteractionModel.QuoteInteractionID).FirstOrDefault();
                QuoteInteraction quoteinteraction = new QuoteInteraction();
                quoteinteraction.QuoteInteractionID = quoteinteractionModel.QuoteInteractionID;
                quoteinteraction.QuoteID = quoteinteractionModel.QuoteID;
                quoteinteraction.Remarks = quoteinteractionModel.Remarks;
                quoteinteraction.CancellationReasonName = quoteinteractionModel.CancellationReasonName;
                quoteinteraction.Status = quoteinteractionModel.Status;
                quoteinteraction.ReminderDate = quoteinteractionModel.ReminderDate;
                quoteinteraction.CreatedUser = quoteinteractionModel.CreatedUser;
                quoteinteraction.UpdatedUser = quoteinteractionModel.UpdatedUser;
                quoteinteraction.SubjectText = quoteinteractionModel.SubjectText;
                quoteinteraction.FlowmailerMessageID = quoteinteractionModel.FlowmailerMessageID;
                // The original creation time is kept. The current time is used only when no stored
                // row matches the ID.
                quoteinteraction.CreatedAt = storedinteraction != null ? storedinteraction.CreatedAt : System.DateTime.Now;
                quoteinteraction.FileAttachmentName = quoteinteractionModel.FileAttachmentName;
                // The model's IsFlowmailer value is not used. The stored value is kept, and true
                // is used when no stored row exists.
                quoteinteraction.IsFlowmailer = storedinteraction != null ? storedinteraction.IsFlowmailer : true;
                // The addresses always come from the stored row, never from the model. With no
                // stored row they stay null.
                if (storedinteraction != null)
                {
                    quoteinteraction.QuoteToEmail = storedinteraction.QuoteToEmail;
                    quoteinteraction.QuoteCCEmail = storedinteraction.QuoteCCEmail;
                    quoteinteraction.QuoteBCCEmail = storedinteraction.QuoteBCCEmail;
                    quoteinteraction.QuoteFromEmail = storedinteraction.QuoteFromEmail;
                }
                Update(quoteinteraction);
                var quoteid = quoteinteraction.QuoteID;
                // The same cache key as in the add methods is removed, so an edited interaction
                // shows up on the next list read for its quote.
                cacheProvider.Remove("GetAllQuoteInteraction_" + quoteinteraction.QuoteID);
                var intractionId = quoteinteraction.QuoteInteractionID;
                // The ID returned is the one the caller sent in the model.
                return intractionId;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + System.Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }
                }
                //saving to System Error Logs
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteInteractionRepository/AddNewQuoteInteractionFromFinalizeQuote", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// A shorter add than AddNewQuoteInteraction. It does no date-string parsing and no script
        /// stripping, leaves the address fields unset, does not touch the parent quote, and makes
        /// no SaveChanges call of its own.
        /// </summary>
        public int AddNewQuoteInteractionFromFinalizeQuote(QuoteInteractionModel quoteinteractionModel)
        {
            try
            {
                QuoteInteraction quoteinteraction = new QuoteInteraction();
                quoteinteraction.QuoteInteractionID = quoteinteractionModel.QuoteInteractionID;
                quoteinteraction.QuoteID = quoteinteractionModel.QuoteID;
                quoteinteraction.Remarks = quoteinteractionModel.Remarks;
                quoteinteraction.CancellationReasonName = quoteinteractionModel.CancellationReasonName;
                quoteinteraction.Status = quoteinteractionModel.Status;
                quoteinteraction.ReminderDate = quoteinteractionModel.ReminderDate;
                quoteinteraction.CreatedUser = quoteinteractionModel.CreatedUser;
                quoteinteraction.UpdatedUser = quoteinteractionModel.UpdatedUser;
                quoteinteraction.SubjectText = quoteinteractionModel.SubjectText;
                quoteinteraction.FlowmailerMessageID = quoteinteractionModel.FlowmailerMessageID;
                quoteinteraction.FileAttachmentName = quoteinteractionModel.FileAttachmentName;
                quoteinteraction.CreatedAt = System.DateTime.Now;
                quoteinteraction.IsFlowmailer = quoteinteractionModel.IsFlowmailer;
                // AddNew gets the entity with CreatedAt set to the current local time and
                // IsFlowmailer taken from the model.
                AddNew(quoteinteraction);
                var quoteid = quoteinteraction.QuoteID;
                // The cached list for this quote is removed right after AddNew, so the next list
                // read for the quote goes to the procedure.
                cacheProvider.Remove("GetAllQuoteInteraction_" + quoteinteraction.QuoteID);
                var intractionId = quoteinteraction.QuoteInteractionID;
                // The ID is read straight after AddNew, so its value depends on what AddNew does
                // with the entity's key.
                return intractionId;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                var outputLines = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    outputLines = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        outputLines = outputLines + System.Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                ve.PropertyName, ve.ErrorMessage);
                    }
                }
                //saving to System Error Logs
                ErrorLogHandling objErrorLogHandling = new ErrorLogHandling();
                objErrorLogHandling.SaveError("", "System", "QuoteInteractionRepository/AddNewQuoteInteractionFromFinalizeQuote", e.StackTrace.ToString(), e.Message.ToString(), outputLines);
                // As in the other add method, a validation failure is logged and reported to the
                // caller as 0.
                return 0;
            }
            catch (Exception ex)
            {
                // Any exception other than a validation error is rethrown to the caller without
                // being logged here.
                throw ex;
            }

        }
    }
}
