namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy version records.
    /// </summary>
    public interface IPolicyVersionRepository
    {
    }
}
