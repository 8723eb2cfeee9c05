/*
 * Loads every policy as a PolicyModel, filling in the relation, category, employee, status and
 * external relation names from their own tables, sorted by PolicyID. Any failure is logged through
 * ErrorLogHandling and then thrown again to the caller.
 */
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;
using System.Data.Entity;
namespace CalvoVio.Model.Repository
{
    public partial class PolicyRepository : BaseRepository<Policy, CalvoVioDBContext>, IPolicyRepository
    {
        #region //GetAllPolicy()

        /// <summary>
        /// To Get All Policy 
        /// </summary>
        /// <returns>IList<PolicyModel></returns>
        public IList<PolicyModel> GetAllPolicy()
        {
            List<PolicyModel> policyModelList;
            ErrorLogHandling errHandler;
            // Set only at the end of the try block; the catch block always rethrows, so the return
            // below is reached only on success.
            IList<PolicyModel> obj;
            try
            {
                // Entity Framework translates this projection, including the name lookups, into
                // SQL that runs later. Each lookup ends in FirstOrDefault, so an ID with no
                // matching row gives a null name, not an exception. RelationName, EmployeeName and
                // ExternalRelationName all read Relations, matched on RelationID, EmployeeID and
                // ExternalRelationID respectively.
                IQueryable<PolicyModel> result = dataContext.Policies.Select(policy => new PolicyModel
                {
                    PolicyID= policy.PolicyID,
            RelationID =policy.RelationID,
 RelationName = dataContext.Relations.Where(r => r.RelationID == policy.RelationID).Select(p => p.RelationName).FirstOrDefault(),
 CategoryName = dataContext.QuoteCategories.Where(c => c.QuoteCategoryID == policy.QuoteCategoryID).Select(c => c.CategoryName).FirstOrDefault(),
            EmployeeID =policy.EmployeeID,
 EmployeeName = dataContext.Relations.Where(e => e.RelationID == policy.EmployeeID).Select(e => e.RelationName).FirstOrDefault(),
            ExternalReference =policy.ExternalReference,
            LeadID =policy.LeadID,
            StatusID =policy.StatusID,
 StatusName = dataContext.Status.Where(s => s.Id == policy.StatusID).Select(s => s.Name).FirstOrDefault(),
            Comments =policy.Comments,
            Date =policy.Date,
            CreatedUser =policy.CreatedUser,
            UpdatedUser =policy.UpdatedUser,
            CreatedAt =policy.CreatedAt,
            UpdatedAt =policy.UpdatedAt,
            ReminderDate =policy.ReminderDate,
            IsFinalPolicy =policy.IsFinalPolicy,
            ExternalRelationID =policy.ExternalRelationID,
 ExternalRelationName = dataContext.Relations.Where(p => p.RelationID == policy.ExternalRelationID).Select(p => p.RelationName).FirstOrDefault(),
            QuoteCategoryID =policy.QuoteCategoryID,
            ApplyToQuotes =policy.ApplyToQuotes,
               


                });
                // Sorting is part of the query, and ToList runs it and loads all rows at once, so
                // database errors surface here inside the try.
                policyModelList = result.OrderBy(s => s.PolicyID).ToList();

                obj = policyModelList;
            }
            catch (Exception ex)
            {

                errHandler = new ErrorLogHandling();
                // The stack trace and message are saved before rethrowing, so the failure is both
                // recorded and still seen by the caller.
                errHandler.SaveError("", "System", "PolicyRepository/GetAllPolicy", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Policy");
                throw ex;
            }
            return obj;
        }



        #endregion
    }
}
