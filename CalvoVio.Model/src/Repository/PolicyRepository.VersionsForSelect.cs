/*
 * Builds a three-level tree for one policy. Its versions come first, sorted by name. Each version
 * holds the quote-version assignment rows that point at it, and each assignment holds the matching
 * quote version details. The details are joined with the parent quote and looked-up names. Each
 * level runs its own query per item, so database round trips grow with the number of versions and
 * assignments. Any failure is logged and then thrown again to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data;
using System.Transactions;
using CalvoVio.ErrorHanddling;
using Newtonsoft.Json;
using System.Runtime.Caching;
using CalvoVio.Model.DTO;
using CalvoVio.Helper;

namespace CalvoVio.Model.Repository
{
    public partial class PolicyRepository:BaseRepository<Policy,CalvoVioDBContext>,IPolicyRepository
    {
        /// <summary>
        /// Returns the policy's versions with their nested assignments and quote details. The list
        /// is empty when the policy has no versions.
        /// </summary>
        public IList<PolicyVersionModel> GetAllPolicyVersionForSelect(int policyId)
        {
            try
            {
                PolicyVersionModel policyVersionModel = new PolicyVersionModel();
                List<QuoteVersionModel> listQuoteVersionModel = new List<QuoteVersionModel>();
                List<PolicyVersionSelectDataModel> plyVersionSelectDataModel = new List<PolicyVersionSelectDataModel>();
                // The sort is on the name text, not on a number, so a version named "V10" comes
                // before one named "V2".
                List<PolicyVersionModel> listPolicyVersion = dataContext.PolicyVersions.Where(pv => pv.PolicyID == policyId)
                    .Select(pv => new PolicyVersionModel
                    {
                        PolicyID = pv.PolicyID,
                        PolicyVersionID = pv.PolicyVersionID,
                        PolicyVersionName = pv.PolicyVersionName,
                        IsApproved = pv.IsApproved

                    }).OrderBy(p => p.PolicyVersionName)
                    .ToList();
                // With no versions, the loops are skipped and the empty list is returned as is.
                if (listPolicyVersion.Count > 0)
                {

                    plyVersionSelectDataModel = new List<PolicyVersionSelectDataModel>();
                    foreach (PolicyVersionModel p in listPolicyVersion)
                    {

                        PolicyVersionSelectDataModel quoteVersionAssignedPolicy = new PolicyVersionSelectDataModel();
                        // policyVersionModel refers to the same object as p. Setting its list
                        // below therefore changes the element inside listPolicyVersion, which is
                        // how the nested data reaches the returned result.
                        policyVersionModel = p;
                        // The name and approval flag of the current version are copied onto every
                        // assignment row. They come from the in-memory model, not from the
                        // assignment table.
                        plyVersionSelectDataModel = dataContext.QuoteVersionAssignPolicies.Where(qvap => qvap.PolicyVersionID == p.PolicyVersionID)
                            .Select(qvap => new PolicyVersionSelectDataModel
                            {
                                QuoteID = qvap.QuoteID,
                                QuoteVersionID = qvap.QuoteVersionID,
                                PolicyID = qvap.PolicyID,
                                PolicyVersionID = qvap.PolicyVersionID,
                                PolicyVersionName = p.PolicyVersionName,
                                IsApproved=p.IsApproved

                            }).ToList();
                        // A new list is stored for each version. A version with no assignments
                        // gets an empty list rather than null.
                        policyVersionModel.policyversionselectListModel = plyVersionSelectDataModel;

                        if (policyVersionModel.policyversionselectListModel.Count > 0)
                        {
                            foreach (PolicyVersionSelectDataModel assigndata in policyVersionModel.policyversionselectListModel)
                            {

                                // Fetches the quote version named by this assignment, joined to
                                // its quote. The description, kind, category and type names come
                                // from subqueries, and each is null when no matching row exists.
                                // IsApproved is taken from the policy version, not from the quote
                                // version.
                                listQuoteVersionModel = dataContext.QuoteVersions
                                    .Join(dataContext.Quotes,
                                    qv => qv.QuoteID,
                                    q => q.QuoteID,
                                    (qv, q) => new { qv = qv, q = q })
                                    .Where(o => o.qv.QuoteVersionID == assigndata.QuoteVersionID)
                                    .Select(c => new QuoteVersionModel
                                    {
                                        QuoteID = c.qv.QuoteID,
                                        QuoteVersionID = c.qv.QuoteVersionID,
                                        NewPrimaryEquipmentID = c.qv.NewPrimaryEquipmentID,
                                        EquipmentDescription = dataContext.Equipments.Where(e => e.EquipmentID == c.qv.NewPrimaryEquipmentID).Select(e => e.EquipmentDescription).FirstOrDefault(),
                                        QuoteVersionName = c.qv.QuoteVersionName,
                                        SumPrice = c.qv.SumPrice,
                                        QuoteKindID = c.qv.QuoteKindID,
                                        QuoteKindName = dataContext.QuoteKinds.Where(qk => qk.QuoteKindID == c.qv.QuoteKindID).Select(qk => qk.QuoteKindName).FirstOrDefault(),
                                        AssignedToPolicy = c.qv.AssignedToPolicy,
                                        ExternalReferenceVersion = c.qv.ExternalReferenceVersion,
                                        ExternalReference = c.q.ExternalReference,
                                        QuoteCategoryID = c.q.QuoteCategoryID,
                                        CategoryName = dataContext.QuoteCategories.Where(qc => qc.QuoteCategoryID == c.q.QuoteCategoryID).Select(qc => qc.CategoryName).FirstOrDefault(),
                                        QuoteType = c.q.QuoteType,
                                        QuoteTypeName = dataContext.QuoteTypes.Where(qt=>qt.QuoteTypeID==c.q.QuoteType).Select(qt=>qt.QuoteTypeName).FirstOrDefault(),
                                        IsApproved=p.IsApproved
                                    }).ToList();

                                // assigndata is an element of the list held by the current
                                // version, so this assignment fills the tree that is returned.
                                assigndata.QuoteVersonDetails = listQuoteVersionModel;
                                
                            }
                        }
                    }
                }

                return listPolicyVersion;

            }
            catch (Exception ex)
            {
                // The error is recorded with the stack trace and message taken from the caught
                // exception before it is thrown again.
                ErrorLogHandling objerr = new ErrorLogHandling();
                objerr.SaveError("", "System",
                        "PolicyRepository/GetPolicyAndVersionDetailByPolicyID",
                        ex.StackTrace.ToString(),
                        ex.Message.ToString(),
                        "Error generating at Get Policy And Version Detail By PolicyID");

                // The caller still receives the exception after it has been logged, so it must
                // handle the failure itself.
                throw ex;
            }


        }
    }
}
