namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for specification records.
    /// </summary>
    public interface ISpecificationRepository
    {
    }
}
