namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for equipment type records.
    /// </summary>
    public interface IEquipmentTypeRepository
    {
        bool IsExternalReferenceExists(string externalReference);
    }
}
