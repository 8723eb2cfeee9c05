namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for plan attachment records.
    /// </summary>
    public interface IPlanAttachmentRepository
    {
    }
}
