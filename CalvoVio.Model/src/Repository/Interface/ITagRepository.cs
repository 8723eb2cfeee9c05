namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for tag records.
    /// </summary>
    public interface ITagRepository
    {
    }
}
