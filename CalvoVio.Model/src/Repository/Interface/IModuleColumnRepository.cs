namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for module column records.
    /// </summary>
    public interface IModuleColumnRepository
    {
    }
}
