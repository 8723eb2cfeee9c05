/*
 * Deletes policies, updates them in place, and copies chosen policy fields onto the quotes linked
 * to a policy. DeletePolicy finds a policy by ID and removes it if one exists. UpdatePolicy and
 * UpdatePolicyFinal first turn dash-separated date strings on the model into DateTime values. They
 * then copy model fields onto the Policy entity loaded from the shared dataContext and save it
 * through the base Update. Before that save, UpdatePolicy reads the first policy configuration row
 * and, based on its flags and the policy's ApplyToQuotes value, sends employee and date values to
 * each linked quote. Every method logs a failure through ErrorLogHandling and rethrows it.
 */
using CalvoVio.DAL;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Helper;
using CalvoVio.ErrorHanddling;
using System.Globalization;

namespace CalvoVio.Model.Repository
{
    public partial class PolicyRepository : BaseRepository<Policy, CalvoVioDBContext>, IPolicyRepository
    {

        /// <summary>
        /// Returns true both when a policy was deleted and when no policy has this ID, so the
        /// result does not show whether a row existed. Failures are logged and rethrown rather than
        /// reported as false.
        /// </summary>
        public bool DeletePolicy(int policyID)
        {
            try
            {
                Policy obj = GetBy(p => p.PolicyID == policyID);

                if (obj != null)
                {
                    Delete(obj);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                // The log entry records the method path, stack trace and message. The exception is
                // then rethrown so the caller still sees the failure.
                objError.SaveError("", "System", "PolicyRepository/DeletePolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Policy");
                throw ex;
            }

        }



        /// <summary>
        /// The order of steps matters. Date strings are parsed onto the model first, then copied to
        /// the entity, and the quote updates read from policyObj, so quotes get the same values the
        /// policy is about to be saved with. Update(policyObj) runs only after every quote update
        /// has returned. If one of them throws, Update(policyObj) is never reached and the method
        /// ends in a catch block.
        /// </summary>
        public bool UpdatePolicy(PolicyModel policyModel)
        {
            try
            {
                IQuoteRepository quoteRepository = new QuoteRepository();
                // The date string is first read as day-month-year in the order it was sent; a
                // value that does not fit that form goes to DateTime.Parse under the current
                // culture. If that rejects it too, the first two parts are swapped and it is
                // parsed again. For example, "12-25-2024" fails as month 25 in a day-first
                // culture, so "25-12-2024" is tried next. A value with fewer than three '-' parts
                // throws in both attempts and ends in the outer catch.
                if (!String.IsNullOrEmpty(policyModel.stringReminderDate))
                {
                    try
                    {
                        string[] date = policyModel.stringReminderDate.Split('-');
                        // Only the first three parts are rejoined, so extra parts are dropped. For
                        // example, "25-12-2024-x" becomes "25-12-2024" before parsing.
                        string dd_mm_yyyy = date[0] + "-" + date[1] + "-" + date[2]; // Client DateTime Format=dd-MM-yyyy
                        // The "d-M-yyyy" pattern accepts one- or two-digit day and month. Both
                        // "5-3-2024" and "05-03-2024" give 5 March 2024 under the invariant
                        // culture, with no fallback to DateTime.Parse.
                        policyModel.ReminderDate = DateTime.TryParseExact(dd_mm_yyyy, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(dd_mm_yyyy);
                    }
                    catch
                    {
                        string[] date = policyModel.stringReminderDate.Split('-');
                        string mm_dd_yyyy = date[1] + "-" + date[0] + "-" + date[2]; //US DateTime Format=MM-dd-yyyy
                        policyModel.ReminderDate = DateTime.Parse(mm_dd_yyyy);
                    }
                }
                // When stringDate is null or empty, policyModel.Date keeps whatever value the
                // caller set, and that value is copied to the entity below.
                if (!String.IsNullOrEmpty(policyModel.stringDate))
                {
                    try
                    {
                        string[] date = policyModel.stringDate.Split('-');
                        string dd_mm_yyyy = date[0] + "-" + date[1] + "-" + date[2]; // Client DateTime Format=dd-MM-yyyy
                        policyModel.Date = DateTime.TryParseExact(dd_mm_yyyy, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(dd_mm_yyyy);
                    }
                    catch
                    {
                        string[] date = policyModel.stringDate.Split('-');
                        string mm_dd_yyyy = date[1] + "-" + date[0] + "-" + date[2]; //US DateTime Format=MM-dd-yyyy
                        policyModel.Date = DateTime.Parse(mm_dd_yyyy);
                    }
                }


                // The entity comes from the repository's own dataContext, so later changes and
                // Update act on the tracked instance. If no policy has this ID, FirstOrDefault
                // returns null, the next assignment throws NullReferenceException, and the general
                // catch logs and rethrows it.
                var policyObj = dataContext.Policies.FirstOrDefault(p => p.PolicyID == policyModel.PolicyID);
                policyObj.PolicyID = policyModel.PolicyID;
                policyObj.StatusID = policyModel.StatusID;
                policyObj.EmployeeID = policyModel.EmployeeID;
                policyObj.ReminderDate = policyModel.ReminderDate;
                policyObj.UpdatedUser = policyModel.UpdatedUser;
                policyObj.IsFinalPolicy = policyModel.IsFinalPolicy;
                policyObj.Date = policyModel.Date;
                // The timestamp is the server's local time from DateTime.Now, not anything sent by
                // the client.
                policyObj.UpdatedAt = System.DateTime.Now;
                policyObj.ExternalRelationID = policyModel.ExternalRelationID;
                // ApplyToQuotes is stored first, and the branches below read it back from
                // policyObj, so the choice uses the value just submitted.
                policyObj.ApplyToQuotes = policyModel.ApplyToQuotes;

                //In Case of Apply to Quotes Employee, Date and ReminderDate value is assigned to all the Quotes related to Policy
                //Parameters:Employee, Date and ReminderDate
                //Condition: Check applyToQuotes Fields to be equal to true
                //Priority: Policy Screen

                //Get Policy Configuration
                IPolicyConfigurationRepository policyConfigRepos = new PolicyConfigurationRepository();
                // Only the first configuration row is used. If none is returned,
                // policyConfiguration is null, the first flag test throws, and the general catch
                // handles it.
                var policyConfiguration = policyConfigRepos.GetAllPolicyConfiguration().FirstOrDefault();

                //Returns all Quotes related to POLICY
                IPolicyAssignQuoteRepository policyAssignQuoteRepos = new PolicyAssignQuoteRepository();
                var policyAssignQuote = policyAssignQuoteRepos.GetAllPolicyAssignQuoteByPolicyID(policyObj.PolicyID);
                //NOTE: All Related Quotes assigned to policy


                //Selecting only QuoteIDs for Updates
                List<QuoteModel> policyAssignQuoteList = new List<QuoteModel>();
                // Each link row costs one query that projects only QuoteID. If a link names a
                // QuoteID with no matching quote, FirstOrDefault adds a null entry, and reading
                // QuoteID from it in the loops below throws.
                foreach (var data in policyAssignQuote)
                {
                    var policyAssignedQuote = dataContext.Quotes.Where(q => q.QuoteID == data.QuoteID).Select(q => new QuoteModel
                    {

                        QuoteID = q.QuoteID
                    }).FirstOrDefault();

                    policyAssignQuoteList.Add(policyAssignedQuote);
                }
                // From here on only policyAssignQuoteList is read.
                policyAssignQuote = null;


                //check whether apply to all quotes feature is checked
                if (policyConfiguration.InheritEmployee == true && policyConfiguration.InheritDate == true && policyConfiguration.InheritReminderDate == true)
                {
                    // This is the only branch that runs when AlwaysInheritPolicy is true. It
                    // requires all three Inherit flags to be set and fires whatever ApplyToQuotes
                    // holds, so the user's checkbox is not needed in this mode.
                    if (policyConfiguration.AlwaysInheritPolicy == true)
                    {
                        // Each linked quote gets a fresh QuoteModel holding QuoteID plus the
                        // inherited fields. Fields left unset keep their defaults, and how
                        // UpdateQuoteByPolicy treats them depends on that method.
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.EmployeeID = policyObj.EmployeeID;
                            quoteModel.ReminderDate = policyObj.ReminderDate;
                            quoteModel.Date = policyObj.Date;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }
                    }
                }

                // Each block from here on matches one exact combination of the three Inherit flags
                // and runs only when AlwaysInheritPolicy is false and ApplyToQuotes is true. The
                // earlier block needs AlwaysInheritPolicy true, and no two blocks share a
                // combination, so at most one loop runs per call. When all three flags are false,
                // no block matches and no quote is changed.
                if (policyConfiguration.InheritEmployee == true && policyConfiguration.InheritDate == true && policyConfiguration.InheritReminderDate == true)
                {
                    if (policyConfiguration.AlwaysInheritPolicy == false && policyObj.ApplyToQuotes == true)
                    {
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.EmployeeID = policyObj.EmployeeID;
                            quoteModel.ReminderDate = policyObj.ReminderDate;
                            quoteModel.Date = policyObj.Date;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }

                    }
                }

                // Example: InheritEmployee true, InheritDate true, InheritReminderDate false,
                // AlwaysInheritPolicy false and ApplyToQuotes true. Only this block runs, and each
                // quote receives EmployeeID and Date but not ReminderDate.
                if (policyConfiguration.InheritEmployee == true && policyConfiguration.InheritDate == true && policyConfiguration.InheritReminderDate == false)
                {
                    if (policyConfiguration.AlwaysInheritPolicy == false && policyObj.ApplyToQuotes == true)
                    {
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.EmployeeID = policyObj.EmployeeID;
                            quoteModel.Date = policyObj.Date;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }

                    }
                }

                // Only the employee is propagated; the quote models leave Date and ReminderDate
                // unset.
                if (policyConfiguration.InheritEmployee == true && policyConfiguration.InheritDate == false && policyConfiguration.InheritReminderDate == false)
                {
                    if (policyConfiguration.AlwaysInheritPolicy == false && policyObj.ApplyToQuotes == true)
                    {
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.EmployeeID = policyObj.EmployeeID;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }

                    }
                }

                // Only Date is propagated; EmployeeID and ReminderDate stay unset on each quote
                // model.
                if (policyConfiguration.InheritEmployee == false && policyConfiguration.InheritDate == true && policyConfiguration.InheritReminderDate == false)
                {
                    if (policyConfiguration.AlwaysInheritPolicy == false && policyObj.ApplyToQuotes == true)
                    {
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.Date = policyObj.Date;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }

                    }
                }

                // Only ReminderDate is propagated to the linked quotes.
                if (policyConfiguration.InheritEmployee == false && policyConfiguration.InheritDate == false && policyConfiguration.InheritReminderDate == true)
                {
                    if (policyConfiguration.AlwaysInheritPolicy == false && policyObj.ApplyToQuotes == true)
                    {
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.ReminderDate = policyObj.ReminderDate;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }

                    }
                }

                // EmployeeID and ReminderDate are propagated, while Date stays unset.
                if (policyConfiguration.InheritEmployee == true && policyConfiguration.InheritDate == false && policyConfiguration.InheritReminderDate == true)
                {
                    if (policyConfiguration.AlwaysInheritPolicy == false && policyObj.ApplyToQuotes == true)
                    {
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.EmployeeID = policyObj.EmployeeID;
                            quoteModel.ReminderDate = policyObj.ReminderDate;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }

                    }
                }

                // Date and ReminderDate are propagated, while EmployeeID stays unset.
                if (policyConfiguration.InheritEmployee == false && policyConfiguration.InheritDate == true && policyConfiguration.InheritReminderDate == true)
                {
                    if (policyConfiguration.AlwaysInheritPolicy == false && policyObj.ApplyToQuotes == true)
                    {
                        foreach (var quote in policyAssignQuoteList)
                        {
                            QuoteModel quoteModel = new QuoteModel();
                            quoteModel.QuoteID = quote.QuoteID;
                            quoteModel.Date = policyObj.Date;
                            quoteModel.ReminderDate = policyObj.ReminderDate;

                            quoteRepository.UpdateQuoteByPolicy(quoteModel);
                        }
                    }
                }

                // The policy is saved only after every quote update has returned without throwing.
                Update(policyObj);

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // exceptions is reassigned rather than appended for each failing entity. When
                // several entities fail validation, the log text holds only the last entity's
                // header and its property errors.
                string exceptions = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    exceptions = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        exceptions += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                // The built validation text is passed as the last argument so the log shows which
                // properties failed, and then the exception is rethrown.
                objError.SaveError("", "System", "PolicyRepository/UpdatePolicy", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), exceptions);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "PolicyRepository/UpdatePolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Policy");
                throw ex;
            }

        }



        /// <summary>
        /// Parses only the reminder date and sets QuoteCategoryID, IsFinalPolicy, ReminderDate,
        /// Comments and the update stamp. It ignores stringDate and never reads the policy
        /// configuration or touches linked quotes.
        /// </summary>
        public bool UpdatePolicyFinal(PolicyModel policyModel)
        {
            try
            {
                // Uses the same two-step day-first, then swapped, parse as UpdatePolicy. A value
                // with fewer than three '-' parts throws in both attempts and ends in the outer
                // catch.
                if (!String.IsNullOrEmpty(policyModel.stringReminderDate))
                {
                    try
                    {
                        string[] date = policyModel.stringReminderDate.Split('-');
                        string dd_mm_yyyy = date[0] + "-" + date[1] + "-" + date[2]; // Client DateTime Format=dd-MM-yyyy
                        policyModel.ReminderDate = DateTime.TryParseExact(dd_mm_yyyy, "d-M-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedDate) ? parsedDate : DateTime.Parse(dd_mm_yyyy);
                    }
                    catch
                    {
                        string[] date = policyModel.stringReminderDate.Split('-');
                        string mm_dd_yyyy = date[1] + "-" + date[0] + "-" + date[2]; //US DateTime Format=MM-dd-yyyy
                        policyModel.ReminderDate = DateTime.Parse(mm_dd_yyyy);
                    }
                }


                // Loaded from the shared dataContext so Update acts on the tracked entity. A
                // missing ID gives null, which throws on the next line and is logged by the
                // general catch.
                var policyObj = dataContext.Policies.FirstOrDefault(p => p.PolicyID == policyModel.PolicyID);
                policyObj.QuoteCategoryID = policyModel.QuoteCategoryID;
                policyObj.IsFinalPolicy = policyModel.IsFinalPolicy;
                // When stringReminderDate was empty, the model's existing ReminderDate is written
                // as it stands, so whatever the caller sent replaces the stored value.
                policyObj.ReminderDate = policyModel.ReminderDate;
                policyObj.Comments = policyModel.Comments;
                policyObj.UpdatedUser = policyModel.UpdatedUser;
                policyObj.UpdatedAt = System.DateTime.Now;

                Update(policyObj);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                // As in UpdatePolicy, each failing entity replaces the text built so far, so only
                // the last entity's errors reach the log.
                string exceptions = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    exceptions = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        exceptions += System.Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "PolicyRepository/UpdatePolicyFinal", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), exceptions);
                throw dbEx;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "PolicyRepository/UpdatePolicyFinal", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Policy Final");
                throw ex;
            }

        }

        /// <summary>
        /// Matches the argument against PolicyID, follows that policy's RelationID to the Relations
        /// table, and returns a PolicyModel with only RelationID and EmailAddress filled. It
        /// returns null when no relation matches. If no policy matches, reading RelationID from the
        /// null result throws, and the exception is logged and rethrown.
        /// </summary>
        public PolicyModel GetPolicyEmailByRelationID(int relationId)
        {
            try
            {
                Policy rc = dataContext.Policies.Where(r => r.PolicyID == relationId).FirstOrDefault();
                // If RelationID is a nullable value with no value, Convert.ToInt32 returns 0, and
                // the query below then matches only a relation whose ID is 0.
                int rId = Convert.ToInt32(rc.RelationID);
                return dataContext.Relations.Where(r => r.RelationID == rId)
                .Select(r => new PolicyModel
                {
                    RelationID = r.RelationID,
                    EmailAddress = r.EmailAddress

                }).FirstOrDefault();
            }
            catch (Exception ex)
            {
                ErrorLogHandling objError = new ErrorLogHandling();
                objError.SaveError("", "System", "PolicyRepository/GetPolicyEmailByRelationID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy Email By Relation ID");
                throw ex;
            }

        }
    }
}
