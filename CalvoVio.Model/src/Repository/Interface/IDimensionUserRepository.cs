namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dimension user records.
    /// </summary>
    public interface IDimensionUserRepository
    {
    }
}
