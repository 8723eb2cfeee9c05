namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex records.
    /// </summary>
    public interface IFlexRepository
    {
    }
}
