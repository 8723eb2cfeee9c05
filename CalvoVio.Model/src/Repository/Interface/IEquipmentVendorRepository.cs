namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for equipment vendor records.
    /// </summary>
    public interface IEquipmentVendorRepository
    {
    }
}
