namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for email preference records.
    /// </summary>
    public interface IEmailPreferenceRepository
    {
    }
}
