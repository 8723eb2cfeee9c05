namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for text editor setting records.
    /// </summary>
    public interface ITextEditorSettingRepository
    {
    }
}
