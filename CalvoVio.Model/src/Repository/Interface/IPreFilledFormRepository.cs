namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for pre filled form records.
    /// </summary>
    public interface IPreFilledFormRepository
    {
    }
}
