/*
 * Declares bulk storage and lookup of QuoteVersionAssignPolicyModel rows: a list add, a read by
 * policy version id, and a list update scoped by that same id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuoteVersionAssignPolicyRepository
    {
        bool AddQuoteVersionAssignPolicyData(IList<QuoteVersionAssignPolicyModel> quoteVersionAssignPolicyModel);
        IList<QuoteVersionAssignPolicyModel> GetAllQuoteVersionAssignPolicyByPolicyVersionId(int policyVersionId);
        bool UpdateAssignQuoteVersionMultiple(int policyversionId, IList<QuoteVersionAssignPolicyModel> quoteVersionAssignPolicyModel);
    }
}
