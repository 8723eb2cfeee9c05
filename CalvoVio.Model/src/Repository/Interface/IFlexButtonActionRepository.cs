namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex button action records.
    /// </summary>
    public interface IFlexButtonActionRepository
    {
    }
}
