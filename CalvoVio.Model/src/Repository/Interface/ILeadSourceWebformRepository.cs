namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead source webform records.
    /// </summary>
    public interface ILeadSourceWebformRepository
    {
    }
}
