namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead source action records.
    /// </summary>
    public interface ILeadSourceActionRepository
    {
    }
}
