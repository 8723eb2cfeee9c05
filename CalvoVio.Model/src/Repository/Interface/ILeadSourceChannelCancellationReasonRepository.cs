namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead source channel cancellation reason records.
    /// </summary>
    public interface ILeadSourceChannelCancellationReasonRepository
    {
    }
}
