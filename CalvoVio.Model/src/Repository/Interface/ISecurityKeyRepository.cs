namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for security key records.
    /// </summary>
    public interface ISecurityKeyRepository
    {
    }
}
