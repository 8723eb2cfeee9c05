/*
 * Reads one policy by its ID and returns it as a PolicyModel, with the relation, category,
 * employee, status and external relation names filled in from their lookup tables within the same
 * query. The query runs on the repository's dataContext. Any failure is logged through
 * ErrorLogHandling and then rethrown to the caller.
 */
using System;
using System.Data.Entity;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.Helper;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Policy repository class. Policy operations are done in this class.
    /// </summary>
    public partial class PolicyRepository : BaseRepository<Policy, DAL.CalvoVioDBContext>, IPolicyRepository
    {
        
        /// <summary>
        /// Get Policy And Version detail by PolicyID
        /// </summary>
        /// <param name="policyId"></param>
        /// <returns>PolicyModel</returns>
        public PolicyModel GetPolicyAndVersionDetailByPolicyID(int policyId)
        {
            // Stays null when no policy has the given ID, because FirstOrDefault below then finds
            // nothing, so callers must check for null.
            PolicyModel policyVersionDetail = null;
            ErrorLogHandling err;
            try
            {

                // Each name is a lookup inside the projection, so Entity Framework builds it into
                // the one SQL query instead of a round trip per name. A lookup with no matching
                // row, such as an ExternalRelationID that matches no relation, leaves that name
                // null rather than failing. EmployeeName and ExternalRelationName both read the
                // Relations table.
                policyVersionDetail = dataContext.Policies.Where(policy => policy.PolicyID == policyId).Select(
                    policy => new PolicyModel()
                    {
                        PolicyID = policy.PolicyID,
                        RelationID = policy.RelationID,
                        RelationName = dataContext.Relations.Where(p => p.RelationID == policy.RelationID).Select(p => p.RelationName).FirstOrDefault(),
                        CategoryName = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == policy.QuoteCategoryID).Select(c => c.CategoryName).FirstOrDefault(),
                        EmployeeID=policy.EmployeeID,
                        EmployeeName = dataContext.Relations.Where(e => e.RelationID == policy.EmployeeID).Select(e => e.RelationName).FirstOrDefault(),
                        ExternalReference=policy.ExternalReference,
                        LeadID=policy.LeadID,
                        StatusID=policy.StatusID,
                        StatusName = dataContext.Status.Where(s =>s.Id== policy.StatusID).Select(s => s.Name).FirstOrDefault(),
                        Comments=policy.Comments,
                        Date=policy.Date,
                        CreatedUser = policy.CreatedUser,
                        UpdatedUser = policy.UpdatedUser,
                        CreatedAt = policy.CreatedAt,
                        UpdatedAt= policy.UpdatedAt,
                        ReminderDate=policy.ReminderDate,
                        IsFinalPolicy=policy.IsFinalPolicy,
                        ExternalRelationID=policy.ExternalRelationID,
                        ExternalRelationName= dataContext.Relations.Where(p => p.RelationID == policy.ExternalRelationID).Select(p => p.RelationName).FirstOrDefault(),
                        QuoteCategoryID =policy.QuoteCategoryID

                    }
                    ).FirstOrDefault();
                return policyVersionDetail;


            }
            catch (Exception e)
            {
                err = new ErrorLogHandling();
                // Records the failure with a fixed method path and description, along with the
                // exception's stack trace and message.
                err.SaveError("", "System", "PolicyRepository/GetPolicyAndVersionDetailByPolicyID", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Policy And Version Detail By PolicyID");
                // Rethrows after logging, so callers see the error instead of a null result.
                throw e;
            }

           
        }

    }
}
