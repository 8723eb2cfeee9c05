/*
 * Looks up the single policy linked to a quote through the policy-to-quote assignment table, fills
 * a PolicyModel with its columns plus the relation, category and status names in one database
 * query, and logs any failure before passing it on.
 */
#region USING DIRECTIVES

using CalvoVio.Model.DTO;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using System.Transactions;
using System.Data.Entity.SqlServer;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using System;

#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for handling Policy object access
    /// </summary>
    public partial class PolicyRepository : BaseRepository<DAL.Entity.Policy, DAL.CalvoVioDBContext>, IPolicyRepository
    {

        /// <summary>
        /// To get policy details of specific quote 
        /// </summary>
        /// <param name="quoteId">quote id</param>
        /// <returns>Policy details</returns>
        public PolicyModel GetPolicyByQuoteID(int quoteId)
        {
            // Stays null when no assignment row links a policy to this quote, so callers must
            // handle a null result.
            PolicyModel lpolicyModel = null;


            // Any failure while building or running the query is logged and then rethrown.
            try
            {
                // Joining on the constant quoteId keeps only assignment rows for this quote, and
                // the where clause matches them to policies; for example, quoteId 7 with rows
                // (7→12) and (7→15) yields policies 12 and 15, and FirstOrDefault returns one of
                // them with no ordering applied.
                lpolicyModel = (from policy in dataContext.Policies
                                join policyassignquote in dataContext.PolicyAssignQuotes on quoteId equals policyassignquote.QuoteID
                                where policy.PolicyID == policyassignquote.PolicyID
                                select new PolicyModel
                                {
                                    // The name fields are subqueries inside the same query; each
                                    // yields null when its id has no matching row, such as an
                                    // ExternalRelationID with no Relation.
                                    PolicyID = policy.PolicyID,
                                    RelationID = policy.RelationID,
                                    RelationName = dataContext.Relations.Where(r => r.RelationID == policy.RelationID).Select(p => p.RelationName).FirstOrDefault(),
                                    CategoryName = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == policy.QuoteCategoryID).Select(c => c.CategoryName).FirstOrDefault(),
                                    EmployeeID = policy.EmployeeID,
                                    ExternalReference = policy.ExternalReference,
                                    LeadID = policy.LeadID,
                                    StatusID = policy.StatusID,
                                    StatusName = dataContext.Status.Where(s => s.Id == policy.StatusID).Select(s => s.Name).FirstOrDefault(),
                                    Comments = policy.Comments,
                                    Date = policy.Date,
                                    CreatedUser = policy.CreatedUser,
                                    UpdatedUser = policy.UpdatedUser,
                                    CreatedAt = policy.CreatedAt,
                                    UpdatedAt = policy.UpdatedAt,
                                    ReminderDate = policy.ReminderDate,
                                    IsFinalPolicy = policy.IsFinalPolicy,
                                    ExternalRelationID = policy.ExternalRelationID,
                                    ExternalRelationName = dataContext.Relations.Where(r => r.RelationID == policy.ExternalRelationID).Select(p => p.RelationName).FirstOrDefault(),
                                    QuoteCategoryID = policy.QuoteCategoryID,
                                }).FirstOrDefault();
            }
            catch (Exception e)
            {
                // The error is recorded with "System" as the user, along with the exception's
                // stack trace and message.
                ErrorLogHandling log = new ErrorLogHandling();
                log.SaveError("", "System", "PolicyRepository/GetPolicyByPolicyID", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Policy By Policy ID");
                // Rethrowing means the caller sees the failure and gets no model.
                throw e;
            }
            // Holds either the mapped policy or null.
            return lpolicyModel;
        }
    }
}
