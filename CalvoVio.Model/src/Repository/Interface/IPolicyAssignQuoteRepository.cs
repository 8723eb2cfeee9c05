using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy assign quote records.
    /// </summary>
    public interface IPolicyAssignQuoteRepository
    {
        IList<PolicyAssignQuoteModel> GetAllPolicyAssignQuoteByPolicyID(int policyId);
        int AddQuoteToAssingPolicy(PolicyAssignQuoteModel policyassignQuoteModel);
    }
}
