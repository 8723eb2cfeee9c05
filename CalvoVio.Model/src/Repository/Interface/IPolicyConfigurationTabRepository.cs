namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy configuration tab records.
    /// </summary>
    public interface IPolicyConfigurationTabRepository
    {
    }
}
