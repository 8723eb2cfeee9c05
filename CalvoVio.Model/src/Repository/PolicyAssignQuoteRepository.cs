/*
 * Reads, creates and removes links between policies and quotes through the shared data context and
 * the base repository's add, lookup and delete helpers. Assigning a batch of quotes to a policy
 * also updates each quote's flag through the quote repository and writes a matching remark to both
 * the quote's and the policy's interaction history. Unassigning reverses the flag, deletes the
 * link, clears the policy's cached interaction list and logs remarks in the same way. Every method
 * logs a caught exception through ErrorLogHandling and then rethrows it, so callers still see the
 * failure.
 */
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Helper;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace CalvoVio.Model.Repository
{
    public class PolicyAssignQuoteRepository : BaseRepository<DAL.Entity.PolicyAssignQuote, DAL.CalvoVioDBContext>, IPolicyAssignQuoteRepository
    {
        #region GetAllPolicyAssignQuoteByPolicyID

        public IList<PolicyAssignQuoteModel> GetAllPolicyAssignQuoteByPolicyID(int policyId)
        {
            try
            {
                // The stored procedure receives policyId as @p0. Its rows come back as tracked
                // entities, and the projection and the ordering by category name then run in
                // memory over the materialised results, not in SQL.
                var List = dataContext.AssingQuoteWithOtherDatas.SqlQuery("GetAssignQuoteByPolicyID @p0", policyId)
                        .Select(paq => new PolicyAssignQuoteModel
                        {
                            PolicyAssignQuoteID = paq.PolicyAssignQuoteID,
                            PolicyID = paq.PolicyID,
                            QuoteID = paq.QuoteID,
                            QuoteCategoryID = paq.QuoteCategoryID,
                            CategoryName = paq.CategoryName,
                            CreatedAt = paq.CreatedAt
                        }).OrderBy(p => p.CategoryName).ToList();
                return List;
            }
            catch (Exception ex)
            {
                // The error is recorded under a fixed "System" user with this method's path, stack
                // trace and message before being rethrown.
                var log = new ErrorLogHandling();
                log.SaveError("", "System", "PolicyAssignQuoteRepository/GetAllPolicyAssignQuoteByPolicyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Policy Assign Quote By PolicyID");
                throw ex;
            }
        }
        #endregion

        #region GetAllPolicyAssignQuote
        public IList<PolicyAssignQuoteModel> GetAllPolicyAssignQuotes()
        {
            try
            {
                // The projection and the order by PolicyID are translated into a single SQL query
                // over the link table, with no filter. Only the three ID fields are filled; the
                // category fields stay at their defaults.
                var List = dataContext.PolicyAssignQuotes.Select(paq => new PolicyAssignQuoteModel
                {
                    PolicyAssignQuoteID = paq.PolicyAssignQuoteID,
                    PolicyID = paq.PolicyID,
                    QuoteID = paq.QuoteID
                }).OrderBy(p => p.PolicyID).ToList();
                return List;
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError("", "System", "PolicyAssignQuoteRepository/GetAllPolicyAssignQuoteByPolicyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Policy Assign Quote By PolicyID");
                throw ex;
            }
        }
        #endregion

        #region Add PolicyAssignQuote
        public bool AddPolicyAssignQuote(int policyid, IList<PolicyAssignQuoteModel> policyassignQuoteModel)
        {
            try
            {
                // An empty list adds nothing and still returns true. Each item gets its own link
                // row, quote flag update and two interaction records, one after another, inside
                // the same try.
                foreach (var item in policyassignQuoteModel)
                {
                    var PaQ = new DAL.Entity.PolicyAssignQuote();
                    PaQ.QuoteID = item.QuoteID;
                    // The policy comes from the parameter, so any PolicyID set on the items is
                    // ignored.
                    PaQ.PolicyID = policyid;
                    base.AddNew(PaQ);

                    //update quote to create policy

                    IQuoteRepository quoteRepository = new QuoteRepository();
                    int quoteID = Convert.ToInt32(item.QuoteID);
                    // Marks the quote as used by a policy (true) before the interaction records
                    // are written.
                    quoteRepository.UpdateQuoteFromPlicy(quoteID, true);

                    //Quote Intercation
                    IQuoteInteractionRepository quoteInteractionRepo = new QuoteInteractionRepository();
                    var quoteInteractionmodel = new QuoteInteractionModel();
                    quoteInteractionmodel.QuoteID = Convert.ToInt32(item.QuoteID);
                    // FirstOrDefault yields null when no row matches, and string concatenation
                    // treats null as empty. With no quote found and a policy reference of P1, the
                    // remark reads "Quote  assigned to policy P1".
                    var quoteOurRef = dataContext.Quotes.Where(s => s.QuoteID == quoteID).Select(s => s.ExternalReference).FirstOrDefault();
                    var policyOurRef = dataContext.Policies.Where(s => s.PolicyID == policyid).Select(s => s.ExternalReference).FirstOrDefault();
                    quoteInteractionmodel.Remarks = "Quote " + quoteOurRef + " assigned to policy " + policyOurRef;
                    // The user recorded on both interactions is taken from the session helper at
                    // call time.
                    quoteInteractionmodel.CreatedUser = SessionHelper.UserID;
                    quoteInteractionRepo.AddNewQuoteInteraction(quoteInteractionmodel);

                    //policy interaction
                    IPolicyInteractionRepository policyInteractionRepo = new PolicyInteractionRepository();
                    var policyInteractionmodel = new PolicyInteractionModel();
                    policyInteractionmodel.PolicyID = policyid;
                    policyInteractionmodel.Remarks = "Quote " + quoteOurRef + " assigned to policy " + policyOurRef;
                    policyInteractionmodel.CreatedUser = SessionHelper.UserID;
                    policyInteractionRepo.AddNewPolicyInteraction(policyInteractionmodel);
                }
                // Reached only when every item completed without an exception.
                return true;
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError("", "System", "PolicyAssignQuoteRepository/AddPolicyAssignQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Policy Assign Quote");
                throw ex;
            }
        }
        #endregion

        #region DeletePolicyAssignQuote
        public bool DeletePolicyAssignQuote(int policyassignquoteID, int quoteID, int policyid)
        {
            try
            {
                // If no link row has this ID, nothing is updated or logged, and the method returns
                // false.
                var policyassignquote = GetBy(paq => paq.PolicyAssignQuoteID == policyassignquoteID);
                if (policyassignquote != null)
                {
                    //update quote to remove policy
                    IQuoteRepository quoteRepository = new QuoteRepository();
                    // The flag is cleared on the quote stored in the link row, while the remark
                    // lookups further down use the quoteID argument.
                    int quoteid = Convert.ToInt32(policyassignquote.QuoteID);
                    // The quote flag is cleared before the link row is removed, so this update has
                    // already been issued by the time Delete runs.
                    quoteRepository.UpdateQuoteFromPlicy(quoteid, false);

                    Delete(policyassignquote);

                    //Quote Intercation
                    IQuoteInteractionRepository quoteInteractionRepo = new QuoteInteractionRepository();
                    var quoteInteractionmodel = new QuoteInteractionModel();
                    var quoteOurRef = dataContext.Quotes.Where(s => s.QuoteID == quoteID).Select(s => s.ExternalReference).FirstOrDefault();
                    var policyOurRef = dataContext.Policies.Where(s => s.PolicyID == policyid).Select(s => s.ExternalReference).FirstOrDefault();
                    quoteInteractionmodel.QuoteID = quoteID;
                    quoteInteractionmodel.Remarks = "Quote " + quoteOurRef + " unassigned from policy " + policyOurRef;
                    quoteInteractionmodel.CreatedUser = SessionHelper.UserID ;
                    quoteInteractionRepo.AddNewQuoteInteraction(quoteInteractionmodel);

                    //policy Intercation
                    IPolicyInteractionRepository policyInteractionRepo = new PolicyInteractionRepository();
                    var policyInteractionmodel = new PolicyInteractionModel();
                    // Removes the cached interaction list for this policy; with policyid 42 the
                    // key is "GetAllPolicyInteraction_42". As a result, a later read through that
                    // key does not return the list cached before the new remark.
                    var provider = new CacheProvider();
                    provider.Remove("GetAllPolicyInteraction_"+policyid);
                    policyInteractionmodel.PolicyID = policyid;
                    policyInteractionmodel.Remarks = "Quote " + quoteOurRef + " unassigned from policy " + policyOurRef;
                    policyInteractionmodel.CreatedUser = SessionHelper.UserID;
                    policyInteractionRepo.AddNewPolicyInteraction(policyInteractionmodel);

                    // True means the link was found and every step after it finished without
                    // throwing.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError("", "System", "PolicyAssignQuoteRepository/DeletePolicyAssignQuote", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Policy Assign Quote");
                throw ex;
            }

        }
        #endregion

        #region Add QuoteToAssingPolicy
        /// <summary>
        /// Adds a single link row using both IDs from the model. Unlike AddPolicyAssignQuote, it
        /// does not change the quote flag or write any interaction remarks.
        /// </summary>
        public int AddQuoteToAssingPolicy(PolicyAssignQuoteModel policyassignQuoteModel)
        {
            try
            {
                var PaQ = new DAL.Entity.PolicyAssignQuote();
                PaQ.QuoteID = policyassignQuoteModel.QuoteID;
                PaQ.PolicyID = policyassignQuoteModel.PolicyID;
                base.AddNew(PaQ);

                // Returns whatever PolicyAssignQuoteID holds on the entity once AddNew has
                // returned.
                return PaQ.PolicyAssignQuoteID;

            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError("", "System", "PolicyAssignQuoteRepository/AddQuoteToAssingPolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Add Quote To Assing Policy");
                throw ex;
            }
        }
        #endregion



        #region GetAllPolicyAssignQuoteByQuoteID

        public IList<PolicyAssignQuoteModel> GetAllPolicyAssignQuoteByQuoteID(int quoteId)
        {
            try
            {
                // The inner join drops any link whose PolicyID has no matching policy row. It
                // brings in the policy's external reference so callers can show which policies a
                // quote belongs to.
                var List = (from policyassignquote in dataContext.PolicyAssignQuotes
                            join policy in dataContext.Policies
                            on policyassignquote.PolicyID equals policy.PolicyID
                            where policyassignquote.QuoteID == quoteId
                            select new { policyassignquote, policy }).Select(r => new PolicyAssignQuoteModel
                            {
                                PolicyID = r.policyassignquote.PolicyID,
                                QuoteID = r.policyassignquote.QuoteID,
                                ExternalReference = r.policy.ExternalReference

                            }).OrderBy(p => p.PolicyID).ToList();
                return List;
            }
            catch (Exception ex)
            {
                var log = new ErrorLogHandling();
                log.SaveError("", "System", "PolicyAssignQuoteRepository/GetAllPolicyAssignQuoteByQuoteID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllPolicyAssignQuoteByQuoteID");
                throw ex;
            }
        }
        #endregion
    }
}
