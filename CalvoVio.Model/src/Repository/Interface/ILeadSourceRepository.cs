namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead source records.
    /// </summary>
    public interface ILeadSourceRepository
    {
    }
}
