namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for manage tab records.
    /// </summary>
    public interface IManageTabRepository
    {
    }
}
