namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for secuirity token records.
    /// </summary>
    public interface ISecuirityTokenRepository
    {
    }
}
