namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for mime type records.
    /// </summary>
    public interface IMimeTypeRepository
    {
    }
}
