namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for package attachment records.
    /// </summary>
    public interface IPackageAttachmentRepository
    {
    }
}
