namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for status records.
    /// </summary>
    public interface IStatusRepository
    {
    }
}
