namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dropzone mime type records.
    /// </summary>
    public interface IDropzoneMimeTypeRepository
    {
    }
}
