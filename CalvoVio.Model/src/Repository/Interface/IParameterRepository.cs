namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for parameter records.
    /// </summary>
    public interface IParameterRepository
    {
    }
}
