namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for situation records.
    /// </summary>
    public interface ISituationRepository
    {
    }
}
