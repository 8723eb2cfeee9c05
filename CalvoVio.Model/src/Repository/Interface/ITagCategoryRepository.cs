namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for tag category records.
    /// </summary>
    public interface ITagCategoryRepository
    {
    }
}
