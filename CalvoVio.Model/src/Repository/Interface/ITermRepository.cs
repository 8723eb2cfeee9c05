namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for term records.
    /// </summary>
    public interface ITermRepository
    {
    }
}
