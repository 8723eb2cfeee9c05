namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for event scheduling records.
    /// </summary>
    public interface IEventSchedulingRepository
    {
    }
}
