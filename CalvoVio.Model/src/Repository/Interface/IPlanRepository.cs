namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for plan records.
    /// </summary>
    public interface IPlanRepository
    {
    }
}
