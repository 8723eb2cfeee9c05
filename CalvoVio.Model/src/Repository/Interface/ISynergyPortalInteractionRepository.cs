using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for synergy portal interaction records.
    /// </summary>
    public interface ISynergyPortalInteractionRepository
    {
        int AddNewSynergyPortalInteraction(SynergyPortalInteractionModel synergyinteractionModel);
    }
}
