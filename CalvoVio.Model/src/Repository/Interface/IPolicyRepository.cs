namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy records.
    /// </summary>
    public interface IPolicyRepository
    {
    }
}
