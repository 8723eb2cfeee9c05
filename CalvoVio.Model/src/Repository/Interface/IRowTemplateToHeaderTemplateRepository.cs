namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for row template to header template records.
    /// </summary>
    public interface IRowTemplateToHeaderTemplateRepository
    {
    }
}
