namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for email template records.
    /// </summary>
    public interface IEmailTemplateRepository
    {
    }
}
