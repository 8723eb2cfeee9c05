/*
 * Declares a single add for a lead cancellation reason, returning an int.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    public interface ILeadCancellationReasonRepository
    {
        int AddLeadCancellationReason(LeadCancellationReasonModel leadCancellationReasonModel);
    }
}
