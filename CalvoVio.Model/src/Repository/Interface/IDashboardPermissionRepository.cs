namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dashboard permission records.
    /// </summary>
    public interface IDashboardPermissionRepository
    {
    }
}
