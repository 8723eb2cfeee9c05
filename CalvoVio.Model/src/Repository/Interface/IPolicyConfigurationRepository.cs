using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy configuration records.
    /// </summary>
    public interface IPolicyConfigurationRepository
    {
        IList<PolicyConfigurationModel> GetAllPolicyConfiguration();
    }
}
