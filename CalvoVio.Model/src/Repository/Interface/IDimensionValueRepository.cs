namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dimension value records.
    /// </summary>
    public interface IDimensionValueRepository
    {
    }
}
