namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy cancellation reason records.
    /// </summary>
    public interface IPolicyCancellationReasonRepository
    {
    }
}
