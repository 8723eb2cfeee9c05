/*
 * Looks up one policy by its ID and flattens it into a PolicyModel, resolving the related
 * relation, external relation, category and status names inside the same query. Any exception is
 * logged through ErrorLogHandling and then rethrown, so callers see the failure as well as the log
 * entry.
 */
using System;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using OfficeOpenXml;
using System.Data;
namespace CalvoVio.Model.Repository
{
    public partial class PolicyRepository : BaseRepository<Policy, CalvoVioDBContext>, IPolicyRepository
    {
        /// <summary>
        /// Returns null when no policy has the given ID, because the projection ends with
        /// FirstOrDefault, so callers must check before using the result.
        /// </summary>
        public PolicyModel GetPolicyByPolicyID(int policyID)
        {
            PolicyModel response;
            try
            {
                // Each name is looked up by its own subquery inside the projection rather than by
                // a join. A policy whose relation, category or status row is missing still comes
                // back, with that name set to null. ExternalRelationName reads the same Relations
                // table, keyed by ExternalRelationID instead of RelationID.
                var Policy = dataContext.Policies.Where((policy) => policy.PolicyID == policyID)
                            .Select(policy => new PolicyModel
                            {
                                PolicyID = policy.PolicyID,
                                RelationID = policy.RelationID,
                                RelationName = dataContext.Relations.Where((r) => r.RelationID == policy.RelationID).Select(p => p.RelationName).FirstOrDefault(),
                                CategoryName = dataContext.QuoteCategories.Where((c) => c.QuoteCategoryID == policy.QuoteCategoryID).Select(c=>c.CategoryName).FirstOrDefault(),
                                EmployeeID = policy.EmployeeID,
                                ExternalReference = policy.ExternalReference,
                                LeadID = policy.LeadID,
                                StatusID = policy.StatusID,
                                StatusName = dataContext.Status.Where((s) => s.Id == policy.StatusID).Select(s=>s.Name).FirstOrDefault(),
                                Comments = policy.Comments,
                                Date = policy.Date,
                                CreatedUser = policy.CreatedUser,
                                UpdatedUser = policy.UpdatedUser,
                                CreatedAt = policy.CreatedAt,
                                UpdatedAt = policy.UpdatedAt,
                                ReminderDate = policy.ReminderDate,
                                IsFinalPolicy = policy.IsFinalPolicy,
                                ExternalRelationID = policy.ExternalRelationID,
                                ExternalRelationName = dataContext.Relations.Where((r) => r.RelationID == policy.ExternalRelationID).Select(p => p.RelationName).FirstOrDefault(),
                                QuoteCategoryID = policy.QuoteCategoryID,
                                ApplyToQuotes=policy.ApplyToQuotes

                            }).FirstOrDefault();
                response = Policy;

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                // Records the stack trace and message under this method's path, with "System" as
                // the user, before the exception is rethrown.
                errorLogHandling.SaveError("", "System", "PolicyRepository/GetPolicyByPolicyID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Policy By Policy ID");
                throw ex;
            }
            return response;
        }
    }
}
