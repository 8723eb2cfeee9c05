/*
 * Reads, creates and updates policy interaction records and their mail tracking rows for the model
 * layer, on top of a generic repository for the PolicyInteraction entity. Listing a policy's
 * interactions runs a stored procedure with two translated text fragments and caches the mapped
 * list under a key built from the ID. Each add or update method removes the key for the affected
 * policy, so the next listing reloads from the database. Adding an interaction from user input
 * also parses its date strings, strips script blocks from the remarks and updates the parent
 * policy. It can then copy employee, date or reminder date onto the policy's assigned quotes,
 * depending on the first policy configuration row. Failures are logged through ErrorLogHandling
 * and then rethrown, or turned into 0 or null, depending on the method.
 */
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System.Data.Entity.Validation;
using System;
using System.Globalization;
using System.Configuration;
using CalvoVio.ErrorHanddling;
using System.Text.RegularExpressions;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// The dataContext, AddNew and Update used below are not declared here, so they come from
    /// BaseRepository. The methods map between the PolicyInteraction entity and
    /// PolicyInteractionModel in both directions.
    /// </summary>
    public class PolicyInteractionRepository : BaseRepository<CalvoVio.DAL.Entity.PolicyInteraction, CalvoVio.DAL.CalvoVioDBContext>, IPolicyInteractionRepository
    {
        /// <summary>
        /// Holds listings under keys of the form "GetAllPolicyInteraction_" plus a policy ID. The
        /// listing method fills it, and each of the three write methods removes the key for the
        /// policy it touched.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        #region All Methods

        #region Get All PolicyInteraction
        /// <summary>
        /// Get All PolicyInteraction
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IList<PolicyInteractionModel> GetAllPolicyInteraction(int id)
        {
            // Returns the mapped rows of dbo.GetAllPolicyInteractions for the given ID, taken from
            // the cache when an entry exists. Any exception is logged with this method's name and
            // then rethrown.
            try
            {
                #region get portal TimeZone from system constraint
                var sysconstraintRepo = new SystemConstraintRepository();
                var timeZoneInfo = sysconstraintRepo.GetTimeZoneBySystemConstraintByTypeAndNameForFlowmailer("ApplicationTimeZone", "ApplicationTimeZone");
                if (timeZoneInfo != null)
                {
                    var timeZoneStr = timeZoneInfo.UTCOffset;
                    var arryStr = timeZoneStr.Split(':');
                    var sign = arryStr[0];
                }
                #endregion

                #region Get Translate resource
                // Loads every translation resource once, so both lookups below search the same
                // in-memory list instead of calling the helper twice.
                var transHelper = new TranslatorHelper();
                var resources = transHelper.GetAllResources().ToList();
                var keysubject = "Common.EmailSentSuccessfullyWithMessage";
                var keyAttachmentFile = "Common.WithFileAttachment";

                // Takes the value of the first resource with this name. When no resource matches
                // or its value is empty, the English fallback below is used, so the procedure
                // always receives a non-empty phrase.
                var SubjectText = resources.Where(i => i.Name == keysubject).Select(i => i.Value).FirstOrDefault();

                if (string.IsNullOrEmpty(SubjectText))
                {
                    SubjectText = "An Email has been sent with subject:";// default Sting
                }

                // Same lookup and fallback for the attachment phrase, which becomes the
                // procedure's third argument.
                var AttachmentFileText = resources.Where(i => i.Name == keyAttachmentFile).Select(i => i.Value).FirstOrDefault();
                if (string.IsNullOrEmpty(AttachmentFileText))
                {
                    AttachmentFileText = "with Attachment:"; //default Sting
                }
                #endregion

                #region Fetch From Cache
                List<PolicyInteractionModel> policyInteractionModel = new List<PolicyInteractionModel>();
                string cacheKey = "";
                // For ID 42 the key is "GetAllPolicyInteraction_42", the same format the add and
                // update methods remove after writing.
                cacheKey = "GetAllPolicyInteraction_" + id;


                // Both settings are read before the cache check but are only consulted when
                // storing, so an existing entry is returned even if caching has been disabled
                // since.
                bool disableAppCache = CommanMethods.IsDisableCache();
                string disableCacheByKey = ConfigurationManager.AppSettings["DisableCacheByKey"];

                // On a hit, the stored entry is cast back to List<PolicyInteractionModel> and
                // returned without querying the database. The cast only works if nothing else is
                // stored under this key.
                if (cacheProvider.IsSet(cacheKey))
                {
                    policyInteractionModel = (List<PolicyInteractionModel>)cacheProvider.Get(cacheKey);
                    return policyInteractionModel;
                }
                #endregion

                // The three values bind to @p0, @p1 and @p2 in order: the ID, the message phrase
                // and the attachment phrase.
                var result = dataContext.ShowPolicyInteractions.SqlQuery("dbo.GetAllPolicyInteractions @p0,@p1,@p2", id, SubjectText, AttachmentFileText);

                // ToList runs the procedure and copies every row into a model, so the list can be
                // cached and returned as plain objects.
                var listpolicyinteraction = result.Select(policyinteraction => new PolicyInteractionModel
                {

                    PolicyInteractionID = policyinteraction.PolicyInteractionID,
                    PolicyID = policyinteraction.PolicyID,
                    Remarks = policyinteraction.Remarks,
                    Status = policyinteraction.Status,
                    StatusName = policyinteraction.StatusName,
                    ReminderDate = policyinteraction.ReminderDate,
                    CreatedUser = policyinteraction.CreatedUser,
                    UpdatedUser = policyinteraction.UpdatedUser,
                    DisplayName = policyinteraction.DisplayName,
                    CreatedAt = policyinteraction.CreatedAt,
                    UpdatedAt = policyinteraction.UpdatedAt,
                    PolicyToEmail = policyinteraction.PolicyToEmail,
                    PolicyBCCEmail = policyinteraction.PolicyBCCEmail,
                    PolicyCCEmail = policyinteraction.PolicyCCEmail,
                    PolicyFromEmail = policyinteraction.PolicyFromEmail,
                    CancellationReasonName = policyinteraction.CancellationReasonName,
                    FlowmailerMessageID = policyinteraction.FlowmailerMessageID,
                    LastStatus = policyinteraction.LastStatus,
                    IsFlowmailer = policyinteraction.IsFlowmailer,
                    FileAttachmentName = policyinteraction.FileAttachmentName,

                }).ToList();


                // Stores the list only when caching is not disabled for the whole application.
                if (!disableAppCache)
                {
                    // The prefix is the text before the first underscore plus an underscore, here
                    // "GetAllPolicyInteraction_". If the DisableCacheByKey setting contains that
                    // prefix in any letter case, this result is returned but not stored.
                    var cacheKeyParts = cacheKey.Split('_');
                    var cacheKeyPrefix = cacheKeyParts[0].ToString() + "_";
                    if (!disableCacheByKey.ToLower().Contains(cacheKeyPrefix.ToLower()))
                    {
                        cacheProvider.Set(cacheKey, listpolicyinteraction, 1440);
                    }

                }
                return (listpolicyinteraction);





            }
            catch (Exception ex)
            {
                // Records the stack trace and message under this method's path before rethrowing,
                // so callers still see the failure.
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "PolicyInteractionRepository/GetAllPolicyInteraction", ex.StackTrace.ToString(), ex.Message.ToString(), Convert.ToString("Error generating at Get All Policy Interaction"));
                throw ex;
            }
        }
        #endregion

        #region Get Policy Intraction by Policy IntractionID
        /// <summary>
        /// Get Policy Intraction by Policy IntractionID
        /// </summary>
        /// <param name="intractionId"></param>
        /// <returns></returns>
        public PolicyInteractionModel GetPolicyIntractionByPolicyIntractionID(int intractionId)
        {
            // Returns the interaction with the given ID, or null when no row matches. Failures are
            // logged and rethrown.
            try
            {
                // The projection is translated to SQL, so the status name comes from a correlated
                // lookup on Status by ID and is null when no status row matches. A null
                // IsFlowmailer becomes false. DisplayName and LastStatus are not filled here,
                // unlike in the listing.
                var objpolicyinteraction = dataContext.PolicyInteractions.Where(policyinteraction => policyinteraction.PolicyInteractionID == intractionId).Select(policyinteraction => new PolicyInteractionModel
                {

                    PolicyInteractionID = policyinteraction.PolicyInteractionID,
                    PolicyID = policyinteraction.PolicyID,
                    Remarks = policyinteraction.Remarks,
                    Status = policyinteraction.Status,
                    StatusName = dataContext.Status.Where(s => s.Id == policyinteraction.Status).Select(s => s.Name).FirstOrDefault(),
                    ReminderDate = policyinteraction.ReminderDate,
                    CreatedUser = policyinteraction.CreatedUser,
                    UpdatedUser = policyinteraction.UpdatedUser,
                    CreatedAt = policyinteraction.CreatedAt,
                    UpdatedAt = policyinteraction.UpdatedAt,
                    PolicyToEmail = policyinteraction.PolicyToEmail,
                    PolicyBCCEmail = policyinteraction.PolicyBCCEmail,
                    PolicyCCEmail = policyinteraction.PolicyCCEmail,
                    PolicyFromEmail = policyinteraction.PolicyFromEmail,
                    CancellationReasonName = policyinteraction.CancellationReasonName,
                    FlowmailerMessageID = policyinteraction.FlowmailerMessageID,
                    IsFlowmailer = policyinteraction.IsFlowmailer==null? false : policyinteraction.IsFlowmailer,
                    FileAttachmentName = policyinteraction.FileAttachmentName

                }).FirstOrDefault();
                return objpolicyinteraction;
            }
            catch (Exception ex)
            {

                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "PolicyInteractionRepository/GetPolicyIntractionByPolicyIntractionID", ex.StackTrace.ToString(), ex.Message.ToString(), Convert.ToString("Error generating at Get Policy Intraction By Policy Intraction ID"));
                throw ex;
            }
        }
        #endregion

        #region Get Flowmailer Interaction of a PolicyInteraction
        /// <summary>
        /// Get Flowmailer Interaction of a PolicyInteraction
        /// </summary>
        /// <param name="intractionId"></param>
        /// <returns></returns>
        public List<FlowmailerInteractionModel> GetPolicyFlowmailerIntractionByPolicyIntractionID(int intractionId, string flowmailerMessageID)
        {
            // Returns the mail event rows of an interaction plus two rows with the statuses
            // PROCESSED and SUBMITTED. Unlike the other readers, a failure here is logged and
            // turned into a null result instead of being rethrown.
            try
            {

                var polId = Convert.ToString(intractionId);

                int ExistCount = 0;
                // Counts log rows for the given message ID. The stored procedure runs only when at
                // least one such row exists; otherwise placeholder rows are built from the message
                // ID alone.
                ExistCount = dataContext.FlowmailerMessageLogs.Where(f => f.FlowmailerMessageID == flowmailerMessageID).Count();
                if (ExistCount > 0)
                {
                    // The procedure receives the interaction ID, not the message ID, so the
                    // message ID only decides which branch runs.
                    var result = dataContext.FlowmailerInteractionDatas.SqlQuery("dbo.GetPolicyFlowmailerInteraction @p0",
                                      intractionId);
                    var objPolicy = result.Select(qut => new FlowmailerInteractionModel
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
                        subject = qut.subject,

                    }).ToList();
                    if (objPolicy == null)
                    {
                        objPolicy = null;
                    }
                    var FlowmailerInteraction = objPolicy;
                    // An empty procedure result is returned as is, without the two added rows.
                    if (FlowmailerInteraction != null && FlowmailerInteraction.Count > 0)
                    {
                        // Appends two rows that copy the event ID, message ID and received time
                        // from the first row. Each log ID is the current last row's ID minus (i +
                        // 1), and the list grows between passes. If the last row has 50, the
                        // PROCESSED row gets 49, then becomes the last row, so the SUBMITTED row
                        // gets 49 - 2 = 47.
                        for (int i = 0; i < 2; i++)
                        {
                            FlowmailerInteractionModel newModel = new FlowmailerInteractionModel();
                            newModel.ClassName = null;
                            newModel.FlowmailerEventID = FlowmailerInteraction[0].FlowmailerEventID;
                            newModel.FlowmailerMessageLogID = FlowmailerInteraction[FlowmailerInteraction.Count - 1].FlowmailerMessageLogID - (i + 1);
                            newModel.FlowmailerMessageID = FlowmailerInteraction[0].FlowmailerMessageID;
                            newModel.ReceivedAt = FlowmailerInteraction[0].ReceivedAt;
                            if (i == 0)
                            {
                                newModel.status = "PROCESSED";
                            }
                            else
                            {
                                newModel.status = "SUBMITTED";
                            }
                            FlowmailerInteraction.Add(newModel);
                        }
                        return FlowmailerInteraction;
                    }
                    else
                    {
                        return FlowmailerInteraction;
                    }
                }
                else
                {
                    // With no log rows for the message, the two placeholder rows get log IDs 1 and
                    // 2, an empty event ID, the given message ID and no received time.
                    List<FlowmailerInteractionModel> listFlowmailerMessageLogModel = new List<FlowmailerInteractionModel>();
                    for (int i = 0; i < 2; i++)
                    {
                        FlowmailerInteractionModel newModel = new FlowmailerInteractionModel();
                        newModel.ClassName = null;
                        newModel.FlowmailerEventID = "";
                        newModel.FlowmailerMessageLogID = i + 1;
                        newModel.FlowmailerMessageID = flowmailerMessageID;
                        newModel.ReceivedAt = null;
                        if (i == 0)
                        {
                            newModel.status = "PROCESSED";
                        }
                        else
                        {
                            newModel.status = "SUBMITTED";
                        }
                        listFlowmailerMessageLogModel.Add(newModel);
                    }
                    return listFlowmailerMessageLogModel;
                }

            }
            catch (Exception ex)
            {

                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "PolicyInteractionRepository/GetPolicyFlowmailerIntractionByPolicyIntractionID", ex.StackTrace.ToString(), ex.Message.ToString(), Convert.ToString("Error generating at Get Policy Flowmailer Intraction By PolicyIntractionID"));
                // Callers must handle a null list as well as an empty one, because every exception
                // ends here.
                return null;
            }
        }
        #endregion

        #region Add New PolicyInteraction
        /// <summary>
        /// Add New PolicyInteraction
        /// </summary>
        /// <param name="policyinteractionModel"></param>
        /// <returns></returns>
        public int AddNewPolicyInteraction(PolicyInteractionModel policyinteractionModel)
        {
            // Stores a new interaction built from user input, then updates its policy and, when
            // the configuration allows, the policy's quotes. Returns the interaction ID, or 0 on
            // entity validation errors.
            try
            {

                // Only the first three dash-separated parts are kept, so any extra parts are
                // dropped. They are first read as d-M-yyyy with the invariant culture; if that
                // fails, Convert.ToDateTime parses the same text in the current culture.
                if (!string.IsNullOrEmpty(policyinteractionModel.stringReminderDate))
                {
                    try
                    {
                        string[] strArr = policyinteractionModel.stringReminderDate.Split('-');
                        string strReminderDate = strArr[0] + "-" + strArr[1] + "-" + strArr[2];
                        policyinteractionModel.ReminderDate = DateTime.TryParseExact(strReminderDate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : Convert.ToDateTime(strReminderDate);
                    }
                    catch
                    {
                        // Reached when the current-culture parse throws: the first two parts are
                        // swapped and the text is parsed again. A string with fewer than three
                        // parts fails in both attempts, and that exception reaches the generic
                        // handler, which rethrows it.
                        string[] strArr = policyinteractionModel.stringReminderDate.Split('-');
                        string strReminderDate = strArr[1] + "-" + strArr[0] + "-" + strArr[2];
                        policyinteractionModel.ReminderDate = Convert.ToDateTime(strReminderDate);
                    }
                }
                // The interaction date string goes through the same parse and swap fallback as the
                // reminder date.
                if (!string.IsNullOrEmpty(policyinteractionModel.strDate))
                {
                    try
                    {
                        string[] pDate = policyinteractionModel.strDate.Split('-');
                        string strpDate = pDate[0] + "-" + pDate[1] + "-" + pDate[2];
                        policyinteractionModel.Date = DateTime.TryParseExact(strpDate, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : Convert.ToDateTime(strpDate);
                    }
                    catch
                    {
                        string[] pDate = policyinteractionModel.strDate.Split('-');
                        string strpDate = pDate[1] + "-" + pDate[0] + "-" + pDate[2];
                        policyinteractionModel.Date = Convert.ToDateTime(strpDate);
                    }
                }
                if (policyinteractionModel.Remarks != null)
                {
                    // Replaces each script element with one space, from the opening tag to the
                    // nearest closing tag and across line breaks. For example,
                    // "a<script>x</script>b" becomes "a b".
                    Regex RemoveJscript = new Regex(@"<script[^>]*>[\s\S]*?</script>", RegexOptions.Multiline);
                    policyinteractionModel.Remarks = RemoveJscript.Replace(policyinteractionModel.Remarks, @" ");
                }

                // Copies the model's fields onto a new entity; AddNew below is what stores the
                // row.
                var objpolicyinteraction = new CalvoVio.DAL.Entity.PolicyInteraction();
                objpolicyinteraction.PolicyInteractionID = policyinteractionModel.PolicyInteractionID;
                objpolicyinteraction.PolicyID = policyinteractionModel.PolicyID;
                objpolicyinteraction.Remarks = policyinteractionModel.Remarks;
                objpolicyinteraction.CancellationReasonName = policyinteractionModel.CancellationReasonName;
                objpolicyinteraction.Status = policyinteractionModel.Status;
                objpolicyinteraction.ReminderDate = policyinteractionModel.ReminderDate;
                objpolicyinteraction.CreatedUser = policyinteractionModel.CreatedUser;
                objpolicyinteraction.UpdatedUser = policyinteractionModel.UpdatedUser;
                objpolicyinteraction.SubjectText = policyinteractionModel.SubjectText;
                objpolicyinteraction.FlowmailerMessageID = policyinteractionModel.FlowmailerMessageID;
                objpolicyinteraction.IsFlowmailer = policyinteractionModel.IsFlowmailer;
                objpolicyinteraction.FileAttachmentName = policyinteractionModel.FileAttachmentName;
                // An empty address string is stored as null, null stays null and any other value
                // is kept. The same rule applies to all four address fields.
                if (policyinteractionModel.PolicyFromEmail == "")
                {
                    objpolicyinteraction.PolicyFromEmail = null;
                }
                else
                {
                    objpolicyinteraction.PolicyFromEmail = policyinteractionModel.PolicyFromEmail;
                }
                if (policyinteractionModel.PolicyBCCEmail == "")
                {
                    objpolicyinteraction.PolicyBCCEmail = null;
                }
                else
                {
                    objpolicyinteraction.PolicyBCCEmail = policyinteractionModel.PolicyBCCEmail;
                }
                if (policyinteractionModel.PolicyCCEmail == "")
                {
                    objpolicyinteraction.PolicyCCEmail = null;
                }
                else
                {
                    objpolicyinteraction.PolicyCCEmail = policyinteractionModel.PolicyCCEmail;
                }
                if (policyinteractionModel.PolicyToEmail == "")
                {
                    objpolicyinteraction.PolicyToEmail = null;
                }
                else
                {
                    objpolicyinteraction.PolicyToEmail = policyinteractionModel.PolicyToEmail;
                }
                // CreatedAt is set to the server's local time, whatever the model holds.
                objpolicyinteraction.CreatedAt = System.DateTime.Now;
                AddNew(objpolicyinteraction);
                var polobjId = objpolicyinteraction.PolicyID;
                // Drops the cached listing for this policy, so the next listing includes the new
                // interaction.
                cacheProvider.Remove("GetAllPolicyInteraction_" + objpolicyinteraction.PolicyID);


                // Loads the parent policy. If no policy has this ID, polObj is null, the next line
                // throws, and the generic handler rethrows the exception.
                var polObj = dataContext.Policies.FirstOrDefault(policyobj => policyobj.PolicyID == policyinteractionModel.PolicyID);
                polObj.PolicyID = policyinteractionModel.PolicyID;
                // A status of null or 0 leaves the policy's status unchanged, and a null reminder
                // date leaves its reminder date unchanged.
                if (policyinteractionModel.Status != null && policyinteractionModel.Status != 0)
                {
                    polObj.StatusID = policyinteractionModel.Status;
                }
                if (policyinteractionModel.ReminderDate != null)
                {
                    polObj.ReminderDate = policyinteractionModel.ReminderDate;
                }

                // The policy's updater comes from the session, not from the model's UpdatedUser.
                polObj.UpdatedUser = SessionHelper.UserID;
                polObj.UpdatedAt = System.DateTime.Now;
                // Saves the policy changes before the quote updates below, which go through
                // QuoteRepository's own calls.
                dataContext.SaveChanges();


                #region Update Quote From Policy
                #region get all quotebypolicy
                IPolicyConfigurationRepository polconfig = new PolicyConfigurationRepository();
                // Only the first configuration row is read; its four inherit flags choose which
                // fields reach the quotes.
                var policyconfig = polconfig.GetAllPolicyConfiguration();
                var polconfigObj = policyconfig.FirstOrDefault();
                List<QuoteModel> listquote = new List<QuoteModel>();
                var polassign = new PolicyAssignQuoteRepository();
                // Builds one QuoteModel, holding only the QuoteID, for each quote assigned to the
                // policy. These are built before any flag is checked.
                var policyassignquoteid = polassign.GetAllPolicyAssignQuoteByPolicyID(polObj.PolicyID);
                IQuoteRepository quote = new QuoteRepository();
                foreach (var data in policyassignquoteid)
                {
                    var quoted = (from q in dataContext.Quotes
                                  where q.QuoteID == data.QuoteID
                                  select new QuoteModel
                                  {
                                      QuoteID = q.QuoteID
                                  }).FirstOrDefault();
                    listquote.Add(quoted);
                }
                #endregion
                // Every branch needs ApplyToQuotes to be true or null, so false skips all quote
                // updates. This branch needs all four flags true. It is the only one that takes
                // the reminder date from the saved policy, so a null reminder date in the model
                // still sends the policy's existing one.
                if (polconfigObj.InheritEmployee == true && polconfigObj.InheritDate == true && polconfigObj.InheritReminderDate == true && polconfigObj.AlwaysInheritPolicy == true && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.EmployeeID = policyinteractionModel.EmployeeID;
                        quoteModel.ReminderDate = polObj.ReminderDate;
                        quoteModel.Date = policyinteractionModel.Date;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == true && polconfigObj.InheritDate == true && polconfigObj.InheritReminderDate == true && polconfigObj.AlwaysInheritPolicy == false && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // All flags true except AlwaysInheritPolicy. Employee, date and reminder date
                    // come from the model, and the reminder date is sent even when null.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.EmployeeID = policyinteractionModel.EmployeeID;
                        quoteModel.ReminderDate = policyinteractionModel.ReminderDate;
                        quoteModel.Date = policyinteractionModel.Date;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == false && polconfigObj.InheritDate == false && polconfigObj.InheritReminderDate == true && polconfigObj.AlwaysInheritPolicy == false && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // Only InheritReminderDate is true, so just the model's reminder date is sent.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.ReminderDate = policyinteractionModel.ReminderDate;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == true && polconfigObj.InheritDate == true && polconfigObj.InheritReminderDate == false && polconfigObj.AlwaysInheritPolicy == false && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // Employee and date are sent, without the reminder date.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.EmployeeID = policyinteractionModel.EmployeeID;
                        quoteModel.Date = policyinteractionModel.Date;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == true && polconfigObj.InheritDate == false && polconfigObj.InheritReminderDate == true && polconfigObj.AlwaysInheritPolicy == false && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // Employee and reminder date are sent, without the date.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.EmployeeID = policyinteractionModel.EmployeeID;
                        quoteModel.ReminderDate = policyinteractionModel.ReminderDate;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == true && polconfigObj.InheritDate == false && polconfigObj.InheritReminderDate == false && polconfigObj.AlwaysInheritPolicy == false && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // Only the employee is sent.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.EmployeeID = policyinteractionModel.EmployeeID;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == false && polconfigObj.InheritDate == true && polconfigObj.InheritReminderDate == false && polconfigObj.AlwaysInheritPolicy == false && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // Only the date is sent. For example, InheritEmployee false, InheritDate true,
                    // InheritReminderDate false and AlwaysInheritPolicy false lands here.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.Date = policyinteractionModel.Date;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == false && polconfigObj.InheritDate == true && polconfigObj.InheritReminderDate == true && polconfigObj.AlwaysInheritPolicy == false && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // Date and reminder date are sent while AlwaysInheritPolicy is false.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.Date = policyinteractionModel.Date;
                        quoteModel.ReminderDate = policyinteractionModel.ReminderDate;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                else if (polconfigObj.InheritEmployee == false && polconfigObj.InheritDate == true && polconfigObj.InheritReminderDate == true && polconfigObj.AlwaysInheritPolicy == true && (policyinteractionModel.ApplyToQuotes == true || policyinteractionModel.ApplyToQuotes == null))
                {
                    // Same fields as the previous branch, with AlwaysInheritPolicy true; the
                    // reminder date still comes from the model here. Flag combinations that no
                    // branch matches, such as all four false, update no quote.
                    foreach (var data in listquote)
                    {
                        QuoteModel quoteModel = new QuoteModel();
                        quoteModel.QuoteID = data.QuoteID;
                        quoteModel.Date = policyinteractionModel.Date;
                        quoteModel.ReminderDate = policyinteractionModel.ReminderDate;
                        quote.UpdateQuoteByPolicy(quoteModel);
                    }
                }
                #endregion

                // Returns the ID that AddNew left on the entity.
                var polid = objpolicyinteraction.PolicyInteractionID;
                return polid;
            }
            catch (DbEntityValidationException e)
            {
                // Formats the entity type, its state and each property error into text for the
                // error log instead of rethrowing.
                string sql = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    sql = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sql = sql + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "PolicyInteractionRepository/AddNewPolicyInteraction", e.StackTrace.ToString(), e.Message.ToString(), sql);
                // 0 is the failure value callers get in place of an interaction ID.
                return 0;
            }
            catch (Exception ex)
            {

                // Any other exception is rethrown without being logged here.
                throw ex;
            }
        }
        #endregion

        #region Update PolicyInteraction By ID
        /// <summary>
        /// Update PolicyInteraction By ID
        /// </summary>
        /// <param name="policyinteractionModel"></param>
        /// <returns></returns>
        public int UpdatePolicyInteractionByID(PolicyInteractionModel policyinteractionModel)
        {
            // Overwrites the stored interaction with the model's values and returns its ID, or 0
            // on entity validation errors.
            try
            {
                // A new entity carrying the model's key is passed to Update, so every mapped field
                // is taken from the model. Unlike adding, empty address strings are stored as
                // given.
                var objpolicyinteraction = new CalvoVio.DAL.Entity.PolicyInteraction();
                objpolicyinteraction.PolicyInteractionID = policyinteractionModel.PolicyInteractionID;
                objpolicyinteraction.PolicyID = policyinteractionModel.PolicyID;
                objpolicyinteraction.Remarks = policyinteractionModel.Remarks;
                objpolicyinteraction.Status = policyinteractionModel.Status;
                objpolicyinteraction.CancellationReasonName = policyinteractionModel.CancellationReasonName;
                objpolicyinteraction.ReminderDate = policyinteractionModel.ReminderDate;
                objpolicyinteraction.CreatedUser = policyinteractionModel.CreatedUser;
                objpolicyinteraction.UpdatedUser = policyinteractionModel.UpdatedUser;
                objpolicyinteraction.SubjectText = policyinteractionModel.SubjectText;
                objpolicyinteraction.FlowmailerMessageID = policyinteractionModel.FlowmailerMessageID;
                objpolicyinteraction.FileAttachmentName = policyinteractionModel.FileAttachmentName;
                objpolicyinteraction.IsFlowmailer = policyinteractionModel.IsFlowmailer;
                objpolicyinteraction.PolicyFromEmail = policyinteractionModel.PolicyFromEmail;
                objpolicyinteraction.PolicyToEmail = policyinteractionModel.PolicyToEmail;
                objpolicyinteraction.PolicyCCEmail = policyinteractionModel.PolicyCCEmail;
                objpolicyinteraction.PolicyBCCEmail = policyinteractionModel.PolicyBCCEmail;
                // CreatedAt is read back from the stored row, so the update keeps the original
                // creation time. If no row has this ID, FirstOrDefault yields the column type's
                // default.
                objpolicyinteraction.CreatedAt = dataContext.PolicyInteractions.Where(p => p.PolicyInteractionID == policyinteractionModel.PolicyInteractionID).Select(p => p.CreatedAt).FirstOrDefault();
                Update(objpolicyinteraction);
                var polobjId = objpolicyinteraction.PolicyID;
                // Clears the cached listing for the policy ID given in the model.
                cacheProvider.Remove("GetAllPolicyInteraction_" + objpolicyinteraction.PolicyID);
                return objpolicyinteraction.PolicyInteractionID;
            }
            catch (DbEntityValidationException e)
            {
                string sql = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    sql = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sql = sql + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                // Logs the validation details under this method's path, then returns 0 instead of
                // an ID.
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "PolicyInteractionRepository/UpdatePolicyInteractionByID", e.StackTrace.ToString(), e.Message.ToString(), sql);
                return 0;
            }
            catch (Exception ex)
            {

                // Other exceptions are rethrown without logging.
                throw ex;
            }
        }
        #endregion
        #region Add New PolicyInteraction FromFinalizePolicy
        /// <summary>
        /// Add New PolicyInteraction FromFinalizePolicy
        /// </summary>
        /// <param name="policyinteractionModel"></param>
        /// <returns></returns>
        public int AddNewPolicyInteractionFromFinalizePolicy(PolicyInteractionModel policyinteractionModel)
        {
            // Adds an interaction as given. It skips the date parsing, script removal, address
            // handling, policy update and quote updates of AddNewPolicyInteraction, and it never
            // sets the four address fields on the entity.
            try
            {

                var objpolicyinteraction = new CalvoVio.DAL.Entity.PolicyInteraction();
                objpolicyinteraction.PolicyInteractionID = policyinteractionModel.PolicyInteractionID;

                objpolicyinteraction.PolicyID = policyinteractionModel.PolicyID;

                objpolicyinteraction.Remarks = policyinteractionModel.Remarks;

                objpolicyinteraction.CancellationReasonName = policyinteractionModel.CancellationReasonName;

                objpolicyinteraction.Status = policyinteractionModel.Status;

                objpolicyinteraction.ReminderDate = policyinteractionModel.ReminderDate;

                objpolicyinteraction.CreatedUser = policyinteractionModel.CreatedUser;

                objpolicyinteraction.UpdatedUser = policyinteractionModel.UpdatedUser;
                objpolicyinteraction.SubjectText = policyinteractionModel.SubjectText;
                objpolicyinteraction.FlowmailerMessageID = policyinteractionModel.FlowmailerMessageID;
                objpolicyinteraction.IsFlowmailer = policyinteractionModel.IsFlowmailer;
                objpolicyinteraction.FileAttachmentName = policyinteractionModel.FileAttachmentName;

                // CreatedAt is set to the server's local time here as well.
                objpolicyinteraction.CreatedAt = System.DateTime.Now;
                AddNew(objpolicyinteraction);
                var polobjId = objpolicyinteraction.PolicyID;
                // Clears the cached listing for this policy, so it reloads on the next read.
                cacheProvider.Remove("GetAllPolicyInteraction_" + objpolicyinteraction.PolicyID);

                var polid = objpolicyinteraction.PolicyInteractionID;
                return polid;
            }
            catch (DbEntityValidationException e)
            {
                string sql = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    sql = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        sql = sql + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                // Logs the validation details, then returns 0 instead of an ID.
                var objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "PolicyInteractionRepository/AddNewPolicyInteractionFromFinalizePolicy", e.StackTrace.ToString(), e.Message.ToString(), sql);
                return 0;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown without logging.
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
