namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for security configuration records.
    /// </summary>
    public interface ISecurityConfigurationRepository
    {
    }
}
