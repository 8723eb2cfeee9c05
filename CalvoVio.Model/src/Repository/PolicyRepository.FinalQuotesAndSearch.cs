/*
 * The methods answer policy questions about quotes and status, and they create quotes and search
 * policies through stored procedures. They all read and write through the shared dataContext from
 * the base repository. Each method logs through ErrorLogHandling and rethrows when it fails.
 * UpdateFinalPolicy also calls PolicyConfigurationRepository and QuoteRepository before it changes
 * the policy row. AddNewQuotesFromPolicy and GetSearchPolicyDetails send positional parameters to
 * SQL procedures, so the order of their argument arrays must match the procedure signatures.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace CalvoVio.Model.Repository
{
    public partial class PolicyRepository : BaseRepository<Policy, CalvoVioDBContext>, IPolicyRepository
    {
        /// <summary>
        /// to check whether policy is already exist for this quoteid
        /// </summary>
        /// <param name="quoteId"></param>
        /// <returns></returns>
        public bool GetPolicyIDByQuoteID(int quoteId)
        {
            try
            {
                // Only the existence of a PolicyAssignQuotes row for the quote matters here, so
                // the first match is enough; more than one link row still gives true.
                var policyAssignQuote = dataContext.PolicyAssignQuotes.FirstOrDefault(p => p.QuoteID == quoteId);

                if (policyAssignQuote == null)
                {

                    return false;
                }
                return true;

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PolicyRepository/GetPolicyIDByQuoteID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy By Policy ID");
                throw ex;
            }
        }

        /// <summary>
        /// return policyid
        /// </summary>
        /// <param name="quoteId"></param>
        /// <returns></returns>
        public int GetPolicyByQuoteIDFromPolicyAssignQuote(int quoteId)
        {
            try
            {
                // The first link row for the quote decides the result, so a quote linked to
                // several policies reports only one of them.
                var policyAssignQuote = dataContext.PolicyAssignQuotes.FirstOrDefault(p => p.QuoteID == quoteId);

                // A missing link returns 0, so callers read 0 as "no policy". For example, quote
                // 15 linked to policy 7 returns 7, and an unlinked quote returns 0.
                if (policyAssignQuote != null)
                {
                    return Convert.ToInt32(policyAssignQuote.PolicyID);
                }
                return 0;

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PolicyRepository/GetPolicyIDByQuoteID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy By Policy ID");
                throw ex;
            }
        }


        /// <summary>
        ///  to check whether updation button should display
        /// </summary>
        /// <param name="policyId"></param>
        /// <returns></returns>
        public bool GetFinalPolicyByPolicyID(int policyId)
        {
            try
            {
                var policy = dataContext.Policies.FirstOrDefault(p => p.PolicyID == policyId);

                // An unknown policy id gives false instead of an error.
                if (policy == null)
                {

                    return false;
                }
                // The policy's StatusID is looked up in the Status table. If no row matches,
                // status is null and reading IsFinal throws, which the catch logs and rethrows.
                var status = dataContext.Status.Where(s => s.Id == policy.StatusID).FirstOrDefault();
                if (status.IsFinal)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PolicyRepository/GetFinalPolicyByPolicyID",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy By Policy ID");
                throw ex;
            }
        }

        /// <summary>
        /// Updates status to final status
        /// </summary>
        /// <param name="policyId">from url</param>
        /// <returns>bool</returns>
        public bool UpdateFinalPolicy(int policyId)
        {
            try
            {
                // If the policy id does not exist, policy is null and the assignment to StatusID
                // below throws into the catch.
                var policy = dataContext.Policies.FirstOrDefault(p => p.PolicyID == policyId);
                IPolicyConfigurationRepository policyConfigurationRepository = new PolicyConfigurationRepository();
                // Only the first configuration row is used, and its StatusID is sent to the quote
                // repository for the quotes of this policy. This happens before the policy itself
                // is changed, so a later failure leaves those quote updates to whatever that
                // repository has already done.
                var policyConfiguration = policyConfigurationRepository.GetAllPolicyConfiguration().FirstOrDefault();

                IQuoteRepository quoteRepository = new QuoteRepository();
                quoteRepository.UpdateFinalPolicyStatusByPolicyId(policyId, Convert.ToInt32(policyConfiguration.StatusID));


                // The policy status is the first Status row that is final, successful and a policy
                // status at the same time. If no row matches, FirstOrDefault gives the default of
                // the projected Id type.
                int? statusid = dataContext.Status.Where(sid => sid.IsFinal == true && sid.IsSuccesful == true && sid.IsPolicyStatus == true).Select(sid => sid.Id).FirstOrDefault();
                policy.StatusID = statusid;

                policy.IsFinalPolicy = true;

                // The current session user and local time are stamped as the updater before the
                // entity goes to the base repository's Update.
                policy.UpdatedUser = SessionHelper.UserID;
                policy.UpdatedAt = DateTime.Now;
                Update(policy);
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbex)
            {
                // Each entity's block replaces the earlier text. The logged message therefore
                // holds the header of the last failing entity, followed by one line per property
                // error.
                var errorMessages = string.Empty;

                foreach (var validationErrors in dbex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                           validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                            string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                                validationError.PropertyName, validationError.ErrorMessage);
                    }
                }

                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PolicyRepository/UpdateFinalPolicy",
                    dbex.StackTrace.ToString(), dbex.Message.ToString(), errorMessages);
                throw dbex;



            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PolicyRepository/UpdateFinalPolicy",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Final Policy");
                throw ex;
            }
        }

        /// <summary>
        /// adding new quotes based on the conditions
        /// </summary>
        /// <param name="quotesPrefix"></param>
        /// <param name="RangeFrom"></param>
        /// <param name="RangeTo"></param>
        /// <param name="userID"></param>
        /// <param name="isquote"></param>
        /// <param name="rdate"></param>
        /// 
        /// <returns></returns>
        public int AddNewQuotesFromPolicy(string quotesPrefix, string RangeFrom, string RangeTo, int relationId, int userID, bool isquote, string rdate, int employeeId, int externalRelationId, int statusId, int quoteId, string externalreferance, bool IsRosponceCode)
        {

            // The procedure name defaults to this value and is replaced below by the
            // CreateNewQuotesFromPolicy app setting when that setting is present.
            string SP = "dbo.CreateNewQuotesFromPolicy";

            ErrorLogHandling errorlog = new ErrorLogHandling();

            try
            {
                try
                {
                    var Createpolicyupdatequotes = Convert.ToString(System.Web.Configuration.WebConfigurationManager.AppSettings["CreateNewQuotesFromPolicy"]);
                    // A missing or empty setting is only logged, and the call goes on with the
                    // default procedure name.
                    if (string.IsNullOrEmpty(Createpolicyupdatequotes))
                    {
                        errorlog.SaveError("", "System", "PolicyRepository/AddNewQuotesFromPolicy", "null value is at CreateNewQuotesFromPolicy in app.setting", "null value is at CreateNewQuotesFromPolicy in app.setting", "Error generating at CreateNewQuotesFromPolicy getting app key value.");
                    }
                    else
                    {
                        SP = Createpolicyupdatequotes;
                    }
                }
                catch (Exception e)
                {
                    errorlog.SaveError("", "System", "PolicyRepository/AddNewQuotesFromPolicy", "null value is at CreateNewQuotesFromPolicy in app.setting", "null value is at CreateNewQuotesFromPolicy in app.setting", "Error generating at CreateNewQuotesFromPolicy getting app key value.");

                    // The rethrown exception is caught again by the outer catch, so a failure to
                    // read the setting is logged twice, the second time with the client IP.
                    throw e;
                }

                // An empty date turns into null here and back into string.Empty in the parameter
                // list, so the procedure gets string.Empty for both empty and null dates.
                if (rdate == "")
                {
                    rdate = null;
                }
                // Entity Framework binds @p0 to @p11 by position to the twelve array values. The
                // response code flag goes in as @p3, ahead of relationId, and the array must keep
                // exactly this order.
                string commandtext = "exec" + "  " + SP + " @p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11";

                // Booleans and most integers are sent as their ToString text, for example "True"
                // and "42". userID is the one value sent as an int.
                decimal existingcheckin = dataContext.Database.SqlQuery<decimal>(commandtext, new object[]
                {
                    quotesPrefix ?? string.Empty,
                    RangeFrom ?? string.Empty,
                    RangeTo ?? string.Empty,
                    IsRosponceCode.ToString(),
                    relationId.ToString(),
                    rdate ?? string.Empty,
                    employeeId.ToString(),
                    externalRelationId.ToString(),
                    statusId.ToString(),
                    userID,
                    isquote.ToString(),
                    externalreferance ?? string.Empty
                }).FirstOrDefault();
                // The first column of the first row is read as decimal and cast to int, so 12.0
                // returns 12. An empty result gives 0.
                return (int)existingcheckin;

            }
            catch (Exception ex)
            {

                errorlog.SaveError(CommanHelper.GetIPAddress(), "System", "PolicyRepository/AddNewQuotesFromPolicy",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewQuotesFromPolicy in PolicyRepository");
                throw ex;
            }
        }

        /// <summary>
        /// Searches for policy
        /// </summary>
        /// <param name="searchString">string value which is typed to search</param>
        /// <param name="pageNo"></param>
        /// <param name="pageSizeCount"></param>
        /// <returns>List of PoliciesList objects</returns>
        public IList<PolicyModel> GetSearchPolicyDetails(string searchString, int pageNo, int pageSizeCount, bool sortOrder, string sortName)
        {
            try
            {
                // The flag sent to the procedure starts at 1. A "P#" or "p#" prefix sets it to 0
                // and strips the prefix, so "P#1234" becomes "1234" with flag 0.
                int isEmployeeName = 1;
                if (searchString != null)
                {
                    if (searchString != "null")
                    {
                        // Input shorter than two characters is compared whole, which keeps
                        // Substring from throwing.
                        var letterseparate = searchString.Length >= 2 ? searchString.Substring(0, 2) : searchString;
                        if (letterseparate == "P#" || letterseparate == "p#")
                        {
                            isEmployeeName = 0;
                            searchString = searchString.Substring(2);
                        }
                    }
                }
                // An empty string, or the literal text "null", is sent as a real null. A bare "P#"
                // ends up here as well, because stripping the prefix leaves an empty string.
                if (string.IsNullOrEmpty(searchString))
                {
                    searchString = null;
                }
                else
                {
                    if (searchString == "null")
                    {
                        searchString = null;
                    }
                }
                if (searchString != null)
                {
                    // Each listed separator and space becomes a comma, and the comma-to-comma step
                    // changes nothing. For example, "Smith, J." becomes "Smith,,J,".
                    searchString = searchString
                   .Replace(' ', ',')
                    .Replace(',', ',')
                    .Replace('.', ',')
                    .Replace('<', ',')
                    .Replace('>', ',')
                    .Replace('|', ',')
                    .Replace('(', ',')
                    .Replace(')', ',')
                    .Replace('{', ',')
                    .Replace('}', ',')
                    .Replace('[', ',')
                    .Replace(']', ',')
                    .Replace('@', ',')
                    .Replace('$', ',')
                    .Replace('%', ',')
                    .Replace('&', ',')
                    .Replace(';', ',')
                    .Replace(':', ',')
                    .Replace('?', ',')
                    .Replace('/', ',')
                    .Replace('"', ',');
                }
                List<PolicyModel> list = new List<PolicyModel>();
                // Six positional parameters are sent in this order: search text, page number, page
                // size, sort order, sort name and name flag.
                var policyListdata = dataContext.Database.SqlQuery<PolicyModel>("dbo.GetSearchPolicy @p0,@p1,@p2,@p3,@p4,@p5", new object[]            
                {
                    searchString,
                                 
                     pageNo,
                     pageSizeCount,
                  sortOrder,
                 sortName,
                isEmployeeName
                
                }
                  );
                // The procedure runs when this projection is enumerated. Each row is copied field
                // by field into a new PolicyModel. Distinct then uses PolicyModel's own equality,
                // so duplicate rows are dropped only if that type defines value equality.
                list = policyListdata.Select(policyObj =>

                (new PolicyModel()
                {
                    PolicyID = policyObj.PolicyID,
                    QuoteID = policyObj.QuoteID,
                    ExternalReference = policyObj.ExternalReference,
                    ExternalRelationID = policyObj.ExternalRelationID,
                    LeadID = policyObj.LeadID,
                    EmployeeID = policyObj.EmployeeID,
                    QuoteCategoryID = policyObj.QuoteCategoryID,
                    CategoryName = policyObj.CategoryName,
                    StatusName = policyObj.StatusName,
                    StatusID = policyObj.StatusID,
                    CreatedAt = policyObj.CreatedAt,
                    CreatedUser = policyObj.CreatedUser,
                    UpdatedAt = policyObj.UpdatedAt,
                    UpdatedUser = policyObj.UpdatedUser,
                    RelationID = policyObj.RelationID,
                    RelationName = policyObj.RelationName,
                    count = policyObj.count,
                    Date = policyObj.Date,
                    Comments = policyObj.Comments,
                    ReminderDate = policyObj.ReminderDate,
                    IsFinalPolicy = policyObj.IsFinalPolicy,
                    LastName = policyObj.LastName
                })).Distinct().ToList();

                return list;



            }

            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "PolicyRepository/GetSearchPolicyDetails",
                    ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetSearchPolicyDetails");
                throw ex;
            }
        }
    }

}
