namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead source origine records.
    /// </summary>
    public interface ILeadSourceOrigineRepository
    {
    }
}
