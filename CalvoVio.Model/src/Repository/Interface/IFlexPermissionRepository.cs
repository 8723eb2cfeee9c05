namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex permission records.
    /// </summary>
    public interface IFlexPermissionRepository
    {
    }
}
