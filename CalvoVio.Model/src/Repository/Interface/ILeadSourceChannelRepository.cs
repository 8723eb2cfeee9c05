namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for lead source channel records.
    /// </summary>
    public interface ILeadSourceChannelRepository
    {
    }
}
