namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for equipment attachment records.
    /// </summary>
    public interface IEquipmentAttachmentRepository
    {
    }
}
