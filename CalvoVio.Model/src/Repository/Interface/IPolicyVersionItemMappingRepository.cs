namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for policy version item mapping records.
    /// </summary>
    public interface IPolicyVersionItemMappingRepository
    {
    }
}
