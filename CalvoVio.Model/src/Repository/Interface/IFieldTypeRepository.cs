namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for field type records.
    /// </summary>
    public interface IFieldTypeRepository
    {
    }
}
