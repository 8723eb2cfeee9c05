namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for specification entity type records.
    /// </summary>
    public interface ISpecificationEntityTypeRepository
    {
    }
}
