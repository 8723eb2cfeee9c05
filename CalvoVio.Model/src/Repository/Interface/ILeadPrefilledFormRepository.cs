/*
 * Declares one read that returns a PreFilledFormByLeadQuoteModel for a lead id.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;

    public interface ILeadPrefilledFormRepository
    {
        PreFilledFormByLeadQuoteModel GetPrefilledFormByLeadID(int leadId);
    }
}
