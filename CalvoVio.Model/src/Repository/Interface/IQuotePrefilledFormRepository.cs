/*
 * Declares a single read that returns a prefilled form model for one quote ID.
 */
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IQuotePrefilledFormRepository
    {
        PreFilledFormByLeadQuoteModel GetPrefilledFormByQuoteID(int quoteId);
   }
}
