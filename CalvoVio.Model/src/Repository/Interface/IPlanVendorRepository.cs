namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for plan vendor records.
    /// </summary>
    public interface IPlanVendorRepository
    {
    }
}
