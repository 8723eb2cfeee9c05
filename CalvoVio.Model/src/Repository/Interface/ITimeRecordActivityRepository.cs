namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for time record activity records.
    /// </summary>
    public interface ITimeRecordActivityRepository
    {
    }
}
