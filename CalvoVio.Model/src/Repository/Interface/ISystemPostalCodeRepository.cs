namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for system postal code records.
    /// </summary>
    public interface ISystemPostalCodeRepository
    {
    }
}
