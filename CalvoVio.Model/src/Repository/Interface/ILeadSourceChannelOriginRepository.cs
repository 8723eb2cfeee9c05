namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead source channel origin records.
    /// </summary>
    public interface ILeadSourceChannelOriginRepository
    {
    }
}
