namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for synergy portal relation search setting records.
    /// </summary>
    public interface ISynergyPortalRelationSearchSettingRepository
    {
    }
}
