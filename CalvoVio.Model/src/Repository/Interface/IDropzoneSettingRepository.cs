namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for dropzone setting records.
    /// </summary>
    public interface IDropzoneSettingRepository
    {
    }
}
