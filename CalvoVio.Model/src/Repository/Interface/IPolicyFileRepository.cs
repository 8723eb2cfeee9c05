namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy file records.
    /// </summary>
    public interface IPolicyFileRepository
    {
    }
}
