/*
 * Reads and writes lead interaction records through the BaseRepository helpers and the shared
 * dataContext, and keeps a per-lead cache of the interaction history. GetAllLeadInteraction fills
 * that cache under the key "GetAllLeadInteraction_" plus the lead id. The three insert and update
 * methods and the status reset each remove that same key after writing, so the next read reloads
 * from the database. AddNewLeadInteraction also copies status and reminder changes onto the parent
 * Lead and calls SaveChanges. The event-history reader pads stored-procedure results with two
 * PROCESSED and SUBMITTED rows. Failures are logged through ErrorLogHandling and then rethrown,
 * turned into 0, or turned into null, depending on the method.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Data;
using System.Data.Entity.Validation;
using System.Text.RegularExpressions;
using System.Data.Entity.Infrastructure;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Lead Interaction Repository
    /// </summary>
    public class LeadInteractionRepository : BaseRepository<LeadInteraction, CalvoVioDBContext>, ILeadInteractionRepository
    {
        /// <summary>
        /// Cache Provider Object
        /// </summary>
        readonly CacheProvider cacheProvider = new CacheProvider();

        /// <summary>
        /// get All Lead Interaction
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IList<LeadInteractionModel> GetAllLeadInteraction(int id)
        {
            // Any failure in the lookups, the query or the caching below is logged under this
            // method's name and then rethrown to the caller.
            try
            {
                var systemConstraintRepo = new SystemConstraintRepository();
                var timeZoneModel = systemConstraintRepo.GetTimeZoneBySystemConstraintByTypeAndNameForFlowmailer("ApplicationTimeZone", "ApplicationTimeZone");
                if (timeZoneModel != null)
                {
                    string dataset = timeZoneModel.UTCOffset;
                    var times = dataset.Split(':');
                }

                string contentMessageDescription = "<span  style='color: #fff;background: #1ba1e2;border: 3px solid #1ba1e2;border-radius: 5px;'><i class='fa fa-at'></i></span> An Email has been sent to Flowmailer with the subject";
                TranslatorHelper resourceMessage = new TranslatorHelper();
                // All translation resources are loaded once into memory, so each key lookup below
                // is an in-memory scan of the same list.
                var list1 = resourceMessage.GetAllResources().ToList();
                const string key = "Common.EmailSentSuccesfully";
                var success = list1.Where(i => i.Name == key).Select(i => i.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(success))
                {
                    success = "Email Has Been Sent Successfully";
                }

                // The texts for these two keys go to the stored procedure as @p1 and @p2. When a
                // key is missing or its value is empty, the English text assigned below is sent
                // instead.
                const string keysubject = "Common.EmailSentSuccessfullyWithMessage";
                const string keyAttachmentFile = "Common.WithFileAttachment";
                var successMessage = list1.Where(i => i.Name == keysubject).Select(i => i.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(successMessage))
                {
                    successMessage = "An Email has been sent with subject:";
                }
                var attachMessage = list1.Where(i => i.Name == keyAttachmentFile).Select(i => i.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(attachMessage))
                {
                    attachMessage = "with Attachment:";
                }
                IList<LeadInteractionModel> listLeadInteractionModelobj = new List<LeadInteractionModel>();
                var cacheKey = "";
                // For lead 42 the key is "GetAllLeadInteraction_42". Every write method in this
                // class removes a key built the same way, so the prefix must stay identical in all
                // of them.
                cacheKey = "GetAllLeadInteraction_" + id;

                var disableCache = CommanMethods.IsDisableCache();
                var DisableCacheByKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // A cached list is returned before the stored procedure runs. The cast works
                // because Set below stores the List produced by ToList. The two cache settings
                // read above only decide whether results are stored, not whether a cached list is
                // read back.
                if (cacheProvider.IsSet(cacheKey))
                {
                    listLeadInteractionModelobj = (List<LeadInteractionModel>)cacheProvider.Get(cacheKey);
                    return listLeadInteractionModelobj;
                }

                // The procedure takes its four values positionally as @p0 to @p3: the lead id, the
                // two translated texts and the HTML fragment. Its rows are materialised as
                // ShowLeadInteractions entities and then projected into models in memory.
                listLeadInteractionModelobj = dataContext.ShowLeadInteractions.SqlQuery("dbo.GetAllLeadInteractions @p0,@p1,@p2,@p3", id, successMessage, attachMessage, contentMessageDescription).Select(interaction => new LeadInteractionModel
                {
                    LeadInteractionID = interaction.LeadInteractionID,
                    LeadID = interaction.LeadID,
                    Remarks = interaction.Remarks,
                    Status = interaction.Status,
                    StatusName = interaction.StatusName,
                    ReminderDate = interaction.ReminderDate,
                    CreatedUser = interaction.CreatedUser,
                    DisplayName = interaction.DisplayName,
                    UpdatedUser = interaction.UpdatedUser,
                    CreatedAt = interaction.CreatedAt,
                    UpdatedAt = interaction.UpdatedAt,

                    SubjectText = interaction.SubjectText,
                    LeadToEmail = interaction.LeadToEmail,
                    LeadCCEmail = interaction.LeadCCEmail,
                    LeadBCCEmail = interaction.LeadBCCEmail,
                    LeadFromEmail = interaction.LeadFromEmail,
                    LastStatus = interaction.LastStatus,
                    CancellationReasonName = interaction.CancellationReasonName,
                    FlowmailerMessageID = interaction.FlowmailerMessageID,
                    IsFlowmailer = interaction.IsFlowmailer,
                    FileAttachmentName = interaction.FileAttachmentName, //Attachment file name
                }).ToList();
                // A result is stored only when caching is not switched off globally and this key's
                // prefix does not appear in the DisableCacheByKey setting.
                if (!disableCache)
                {
                    // For "GetAllLeadInteraction_42" the split gives "GetAllLeadInteraction", so
                    // NewValue is "GetAllLeadInteraction_". That prefix is then looked for
                    // case-insensitively as a substring of the setting, so the lead id plays no
                    // part in the decision.
                    var splitList = cacheKey.Split('_');
                    string NewValue = splitList[0].ToString() + "_";
                    if (!DisableCacheByKey.ToLower().Contains(NewValue.ToLower()))
                    {
                        cacheProvider.Set(cacheKey, listLeadInteractionModelobj, 1440);
                    }
                }
                return listLeadInteractionModelobj;
            }
            catch (Exception ex)
            {
                var errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "LeadInteractionRepository/GetAllLeadInteraction", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Lead Interaction");
                throw ex;
            }

        }

        /// <summary>
        /// Get Lead Interaction By LeadIntractionID
        /// </summary>
        /// <param name="intractionId"></param>
        /// <returns></returns>
        public LeadInteractionModel GetLeadIntractionByLeadIntractionID(int intractionId)
        {
            try
            {
                // The projection is translated to a single SQL query. StatusName comes from a
                // subquery on Status, with the id cast to int? so it can be compared with the
                // nullable Status column. The result is null when no interaction has this id, and
                // no cache is used here.
                var query = dataContext.LeadInteractions.Where(intraction => intraction.LeadInteractionID == intractionId).Select(intraction => new LeadInteractionModel
                {
                    LeadInteractionID = intraction.LeadInteractionID,
                    LeadID = intraction.LeadID,
                    Remarks = intraction.Remarks,
                    ReminderDate = intraction.ReminderDate,
                    Status = intraction.Status,
                    StatusName = dataContext.Status.Where(s => (int?)s.Id == intraction.Status).Select(s => s.Name).FirstOrDefault(),
                    CreatedUser = intraction.CreatedUser,
                    UpdatedUser = intraction.UpdatedUser,
                    CreatedAt = intraction.CreatedAt,
                    UpdatedAt = intraction.UpdatedAt,
                    SubjectText = intraction.SubjectText,
                    LeadToEmail = intraction.LeadToEmail,
                    LeadCCEmail = intraction.LeadCCEmail,
                    LeadBCCEmail = intraction.LeadBCCEmail,
                    LeadFromEmail = intraction.LeadFromEmail,
                    CancellationReasonName = intraction.CancellationReasonName,
                    FlowmailerMessageID = intraction.FlowmailerMessageID,
                    IsFlowmailer = intraction.IsFlowmailer,
                    FileAttachmentName = intraction.FileAttachmentName
                }).FirstOrDefault();
                return query;
            }
            catch (Exception ex)
            {
                var errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "LeadInteractionRepository/GetLeadIntractionByLeadIntractionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead Intraction By Lead Intraction ID");
                // The error is logged and then rethrown, so callers receive the original exception
                // rather than a null result.
                throw ex;
            }

        }

        /// <summary>
        /// Get Lead Intraction By LeadIntractionID
        /// </summary>
        public List<FlowmailerInteractionModel> GetLeadFlowmailerIntractionByLeadIntractionID(int intractionId, string flowmailerMessageID)
        {
            try
            {
                var stringleadIntractionID = Convert.ToString(intractionId);
                var cnt = 0;
                // The number of log rows for this message id picks the branch. If it is zero (an
                // unknown or null id), a purely placeholder list is returned without calling the
                // stored procedure.
                cnt = dataContext.FlowmailerMessageLogs.Where(f => f.FlowmailerMessageID == flowmailerMessageID).Count();
                if (cnt>0)
				{
					// Only the interaction id is passed to dbo.GetLeadFlowmailerInteraction. The
					// message id takes part only in the count above and in the placeholder rows.
					List<FlowmailerInteractionModel> resultDataList = dataContext.FlowmailerInteractionDatas.SqlQuery("dbo.GetLeadFlowmailerInteraction @p0", intractionId).Select(qut => new FlowmailerInteractionModel
					{
                        ClassName = qut.ClassName,
                        FlowmailerEventID = qut.FlowmailerEventID,
                        FlowmailerMessageLogID = qut.FlowmailerMessageLogID,

                        FlowmailerMessageID = qut.FlowmailerMessageID,

                        KeyFiled = qut.KeyFiled,
                        KeyValue = qut.KeyValue,
                        LinkName = qut.LinkName,
                        LinkTarget = qut.LinkTarget,

                        recipientAddress = qut.recipientAddress,
                        senderAddress = qut.senderAddress,
                        Snippet = qut.Snippet,
                        status = qut.status,
                        ReceivedAt = qut.ReceivedAt,
                        subject = qut.subject
                    }).ToList();

                    // Log rows exist for this message, but the procedure returned no events. The
                    // result is then two placeholder rows: log id 1 with status PROCESSED and log
                    // id 2 with status SUBMITTED, with an empty event id and no ReceivedAt.
                    if (resultDataList.Count == 0)
                    {
                        for (var i = 0; i < 2; i++)
                        {
                            var newData = new FlowmailerInteractionModel();
                            newData.ClassName = null;
                            newData.FlowmailerEventID = "";
                            newData.FlowmailerMessageLogID = (i + 1);
                            newData.FlowmailerMessageID = flowmailerMessageID;
                            newData.ReceivedAt = null;
                            newData.status = i == 0 ? "PROCESSED" : "SUBMITTED";
                            resultDataList.Add(newData);
                        }
                        return resultDataList;
                    }

                    var resultData = resultDataList;
                    if (resultData != null)
                    {
                        // After the real events, two more rows are appended. They copy the event
                        // id, message id and ReceivedAt of the first row and take log ids counted
                        // down from the last row's. For example, if the last row's log id is 50,
                        // the appended rows are 49 PROCESSED and 48 SUBMITTED.
                        for (var i = 0; i < 2; i++)
                        {
                            var newData = new FlowmailerInteractionModel();
                            newData.ClassName = null;
                            newData.FlowmailerEventID = resultData[0].FlowmailerEventID;
                            newData.FlowmailerMessageLogID = resultData[resultData.Count - 1].FlowmailerMessageLogID - (i + 1);

                            newData.FlowmailerMessageID = resultData[0].FlowmailerMessageID;
                            newData.ReceivedAt = resultData[0].ReceivedAt;
                            if (i == 0)
                            {
                                newData.status = "PROCESSED";
                            }
                            else
                            {
                                newData.status = "SUBMITTED";
                            }

                            resultData.Add(newData);
                        }
                        return resultData;
                    }
                    else
                    {
                        return null;
                    }

                }
                else
                {
                    // No log rows exist for this message id. The result is the same two
                    // placeholder rows as above, with log ids 1 and 2, statuses PROCESSED then
                    // SUBMITTED, and the given message id.
                    List<FlowmailerInteractionModel> FlowmailerInitialdata = new List<FlowmailerInteractionModel>();
                    for (var i = 0; i < 2; i++)
                    {
                        var newData = new FlowmailerInteractionModel();
                        newData.ClassName = null;
                        newData.FlowmailerEventID = "";
                        newData.FlowmailerMessageLogID = (i + 1);
                        newData.FlowmailerMessageID = flowmailerMessageID;
                        newData.ReceivedAt = null;
                        if (i == 0)
                        {
                            newData.status = "PROCESSED";
                        }
                        else
                        {
                            newData.status = "SUBMITTED";
                        }
                        FlowmailerInitialdata.Add(newData);
                    }
                    return FlowmailerInitialdata;
                }               
            }
            catch (Exception ex)
            {
                // Unlike the other readers, this method logs the error and returns null instead of
                // rethrowing, so callers must handle a null list.
                var errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "LeadInteractionRepository/GetLeadFlowmailerIntractionByLeadIntractionID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Lead FlowmailerIntraction By LeadIntractionID");
                return null;
            }

        }

        /// <summary>
        ///  Save Lead Interaction Model
        /// </summary>
        /// <param name="leadinteractionModel"></param>
        /// <returns></returns>
        public int AddNewLeadInteraction(LeadInteractionModel leadinteractionModel)
        {
            try
            {
                // The reminder text is split on '-' and rebuilt from its first three parts. For
                // "05-03-2024", the pattern "d-M-yyyy" parses it as 5 March 2024. If the exact
                // parse fails, DateTime.Parse applies the current culture's rules. Fewer than
                // three parts makes the indexing throw.
                if (!string.IsNullOrEmpty(leadinteractionModel.stringReminderDate))
                {
                    try
                    {
                        var dateSplit = leadinteractionModel.stringReminderDate.Split('-');
                        var datestr = dateSplit[0] + "-" + dateSplit[1] + "-" + dateSplit[2];
                        leadinteractionModel.ReminderDate = DateTime.TryParseExact(datestr, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(datestr);
                    }
                    catch
                    {
                        // Any exception above lands here, and the text is retried with its first
                        // two parts swapped, as month-day-year. If this parse also throws,
                        // including on fewer than three parts, the outer generic catch rethrows
                        // it.
                        var dateSplit = leadinteractionModel.stringReminderDate.Split('-');
                        var datestr = dateSplit[1] + "-" + dateSplit[0] + "-" + dateSplit[2];
                        leadinteractionModel.ReminderDate = DateTime.Parse(datestr);
                    }
                }

                // The lazy match ends each block at its first closing tag, so every
                // <script>…</script> block in Remarks is replaced by a single space and the text
                // between two blocks is kept.
                if (leadinteractionModel.Remarks != null)
                {
                    //clean up commen xxs issues
                    var rx = new Regex(@"<script[^>]*>[\s\S]*?</script>");
                    leadinteractionModel.Remarks = rx.Replace(leadinteractionModel.Remarks, " ");
                }

                var leadinteractions = new LeadInteraction();
                leadinteractions.LeadInteractionID = leadinteractionModel.LeadInteractionID;
                leadinteractions.LeadID = leadinteractionModel.LeadID;
                leadinteractions.Remarks = leadinteractionModel.Remarks;
                leadinteractions.CancellationReasonName = leadinteractionModel.CancellationReasonName;
                leadinteractions.Status = leadinteractionModel.Status;
                leadinteractions.ReminderDate = leadinteractionModel.ReminderDate;
                leadinteractions.CreatedUser = leadinteractionModel.CreatedUser;
                leadinteractions.UpdatedUser = leadinteractionModel.UpdatedUser;

                //Adding new fields
                leadinteractions.SubjectText = leadinteractionModel.SubjectText;

                leadinteractions.FlowmailerMessageID = leadinteractionModel.FlowmailerMessageID;

                leadinteractions.IsFlowmailer = leadinteractionModel.IsFlowmailer;

                leadinteractions.FileAttachmentName = leadinteractionModel.FileAttachmentName;

                // An empty address is stored as null, while a null address passes through the else
                // branch unchanged. The same rule is applied to CC, BCC and To below.
                if (leadinteractionModel.LeadFromEmail == "")
                {
                    leadinteractions.LeadFromEmail = null;
                }
                else
                {
                    leadinteractions.LeadFromEmail = leadinteractionModel.LeadFromEmail;
                }
                if (leadinteractionModel.LeadCCEmail == "")
                {
                    leadinteractions.LeadCCEmail = null;
                }
                else
                {
                    leadinteractions.LeadCCEmail = leadinteractionModel.LeadCCEmail;
                }
                if (leadinteractionModel.LeadBCCEmail == "")
                {
                    leadinteractions.LeadBCCEmail = null;
                }
                else
                {
                    leadinteractions.LeadBCCEmail = leadinteractionModel.LeadBCCEmail;
                }
                if (leadinteractionModel.LeadToEmail == "")
                {
                    leadinteractions.LeadToEmail = null;
                }
                else
                {
                    leadinteractions.LeadToEmail = leadinteractionModel.LeadToEmail;
                }
                // CreatedAt is always set to the server's local time; any value on the model is
                // ignored.
                leadinteractions.CreatedAt = System.DateTime.Now;

                // The new entity goes through the base repository's AddNew. Its LeadInteractionID
                // is read at the end of the method as the return value.
                AddNew(leadinteractions);

                var leadID = leadinteractions.LeadID;

                //code for refresh cache
                var cacheKey = "";
                // This removes the cached history of this lead, so the next GetAllLeadInteraction
                // call for it reloads from the stored procedure.
                cacheKey = "GetAllLeadInteraction_" + leadinteractions.LeadID;
                cacheProvider.Remove(cacheKey);

                // The parent lead is loaded as a tracked entity, so the changes below are written
                // by the SaveChanges call that follows.
                var updateLead = dataContext.Leads.Where(leadobj => leadobj.LeadID == leadinteractionModel.LeadID).FirstOrDefault();

                updateLead.LeadID = leadinteractionModel.LeadID;
                // A null or 0 status leaves the lead's current status unchanged. Any other value
                // replaces it.
                if (leadinteractionModel.Status != null && leadinteractionModel.Status != 0)
                {
                    updateLead.LeadStatus = leadinteractionModel.Status;
                }

                if (leadinteractionModel.ReminderDate != null)
                {
                    // Both the lead's reminder date and its reminder time take the same DateTime
                    // value.
                    updateLead.ReminderDate = leadinteractionModel.ReminderDate;
                    updateLead.ReminderTime = leadinteractionModel.ReminderDate;
                }
                // The lead's updater comes from the session user, not from the model's
                // UpdatedUser.
                updateLead.UpdatedUser = CalvoVio.Model.Helper.SessionHelper.UserID;
                updateLead.UpdatedAt = System.DateTime.Now;
                dataContext.SaveChanges();

                return leadinteractions.LeadInteractionID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // The validation errors are gathered into one text giving the entity type, its
                // state and each failing property with its message. That text is logged, and 0 is
                // returned in place of an id.
                var fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                  validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine +
                                         string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "LeadInteractionRepository/AddNewLeadInteraction", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation errors are rethrown without being logged here.
                throw ex;
            }
        }

        /// <summary>
        /// Save Interaction
        /// </summary>
        /// <param name="leadinteractionModel"></param>
        /// <returns></returns>
        public int AddNewLeadInteractionFromFinalizeLead(LeadInteractionModel leadinteractionModel)
        {
            try
            {
                // Unlike AddNewLeadInteraction, this method does not parse the reminder text, does
                // not strip scripts, does not copy the email addresses and does not update the
                // parent Lead.
                var leadinteractions = new LeadInteraction();
                leadinteractions.LeadInteractionID = leadinteractionModel.LeadInteractionID;
                leadinteractions.LeadID = leadinteractionModel.LeadID;
                leadinteractions.Remarks = leadinteractionModel.Remarks;
                leadinteractions.Status = leadinteractionModel.Status;
                leadinteractions.CancellationReasonName = leadinteractionModel.CancellationReasonName;
                leadinteractions.ReminderDate = leadinteractionModel.ReminderDate;
                leadinteractions.CreatedUser = leadinteractionModel.CreatedUser;
                leadinteractions.UpdatedUser = leadinteractionModel.UpdatedUser;

                //Adding new fields
                leadinteractions.SubjectText = leadinteractionModel.SubjectText;

                leadinteractions.FlowmailerMessageID = leadinteractionModel.FlowmailerMessageID;

                leadinteractions.IsFlowmailer = leadinteractionModel.IsFlowmailer;

                leadinteractions.FileAttachmentName = leadinteractionModel.FileAttachmentName;
                // CreatedAt is always the server's local time at insert.
                leadinteractions.CreatedAt = System.DateTime.Now;

                AddNew(leadinteractions);

                var leadID = leadinteractions.LeadID;

                //code for refresh cache
                var cacheKey = "";
                // The lead's cached history is removed so that the new interaction appears on the
                // next read.
                cacheKey = "GetAllLeadInteraction_" + leadinteractions.LeadID;
                cacheProvider.Remove(cacheKey);

                return leadinteractions.LeadInteractionID;
            }
            catch (DbEntityValidationException dbEx)
            {
                var fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                  validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine +
                                         string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "LeadInteractionRepository/AddNewLeadInteractionFromFinalizeLead", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                // On validation errors the details are logged as in AddNewLeadInteraction and the
                // method returns 0 instead of an id.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Lead Interaction By ID
        /// </summary>
        /// <param name="leadinteractionModel"></param>
        /// <returns></returns>
        public int UpdateLeadInteractionByID(LeadInteractionModel leadinteractionModel)
        {
            try
            {
                // The stored row is read without tracking. This lets a new entity with the same
                // key be passed to Update without a second tracked instance of that row in the
                // context.
                var storedinteraction = dataContext.LeadInteractions.AsNoTracking().Where(l => l.LeadInteractionID == leadinteractionModel.LeadInteractionID).FirstOrDefault();
                var leadinteractions = new LeadInteraction();
                leadinteractions.LeadInteractionID = leadinteractionModel.LeadInteractionID;
                leadinteractions.LeadID = leadinteractionModel.LeadID;
                leadinteractions.Remarks = leadinteractionModel.Remarks;
                leadinteractions.Status = leadinteractionModel.Status;
                leadinteractions.CancellationReasonName = leadinteractionModel.CancellationReasonName;
                leadinteractions.ReminderDate = leadinteractionModel.ReminderDate;
                leadinteractions.CreatedUser = leadinteractionModel.CreatedUser;
                leadinteractions.UpdatedUser = leadinteractionModel.UpdatedUser;

                //Adding new fields
                leadinteractions.SubjectText = leadinteractionModel.SubjectText;

                leadinteractions.FlowmailerMessageID = leadinteractionModel.FlowmailerMessageID;

                leadinteractions.FileAttachmentName = leadinteractionModel.FileAttachmentName;
                
                // IsFlowmailer and CreatedAt are kept from the stored row rather than taken from
                // the model. When no row exists, they become true and the current time.
                leadinteractions.IsFlowmailer = storedinteraction != null ? storedinteraction.IsFlowmailer : true;

                leadinteractions.CreatedAt = storedinteraction != null ? storedinteraction.CreatedAt : DateTime.Now;

                // The four email addresses are kept from the stored row. When no row exists, they
                // stay null on the new entity.
                if (storedinteraction != null)
                {
                    leadinteractions.LeadToEmail = storedinteraction.LeadToEmail;
                    leadinteractions.LeadCCEmail = storedinteraction.LeadCCEmail;
                    leadinteractions.LeadBCCEmail = storedinteraction.LeadBCCEmail;
                    leadinteractions.LeadFromEmail = storedinteraction.LeadFromEmail;
                }

                // The entity given to Update carries only the values assigned above.
                Update(leadinteractions);

                var leadID = leadinteractions.LeadID;

                //code for refresh cache
                var cacheKey = "";
                // The cache key uses the lead id from the model, so that lead's cached history is
                // the one cleared.
                cacheKey = "GetAllLeadInteraction_" + leadinteractions.LeadID;
                cacheProvider.Remove(cacheKey);

                return leadinteractions.LeadInteractionID;
            }
            catch (DbEntityValidationException dbEx)
            {
                var fullErrorMessage = string.Empty;

                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                                  validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine +
                                         string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                        validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                var errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "LeadInteractionRepository/UpdateLeadInteractionByID", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                // Validation failures are logged and return 0, so a 0 result means the update did
                // not pass validation.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Lead Interaction By LeadInteractionId
        /// </summary>
        /// <param name="leadInteractionID"></param>
        /// <returns></returns>
        public bool UpdateLeadInteractionByLeadInteractionId(int leadInteractionID)
        {
            try
            {
                // The interaction is loaded as a tracked entity. If none has this id, the method
                // returns false and neither the data nor the cache changes.
                var intraction = dataContext.LeadInteractions.FirstOrDefault(l => l.LeadInteractionID == leadInteractionID);
                if (intraction != null)
                {
                    // Status is set to 0, the same value that AddNewLeadInteraction treats as "no
                    // status" and does not copy to the lead. The parent lead's status is not
                    // touched here.
                    intraction.Status = 0;
                    Update(intraction);

                    var leadID = intraction.LeadID;

                    //code for refresh cache
                    var cacheKey = "";
                    cacheKey = "GetAllLeadInteraction_" + intraction.LeadID;
                    // The lead's cached history is removed so the reset status shows on the next
                    // GetAllLeadInteraction call.
                    cacheProvider.Remove(cacheKey);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so callers see an exception rather than a
                // false result.
                var errlog = new ErrorLogHandling();
                errlog.SaveError("", "System", "LeadInteractionRepository/UpdateLeadInteractionByLeadInteractionId", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateLeadInteractionByLeadInteractionId");
                throw ex;
            }
        }
    }
}
