using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy interaction records.
    /// </summary>
    public interface IPolicyInteractionRepository
    {
        int AddNewPolicyInteraction(PolicyInteractionModel policyinteractionModel);
    }
}
