namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for status permission records.
    /// </summary>
    public interface IStatusPermissionRepository
    {
    }
}
