namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for package vendor records.
    /// </summary>
    public interface IPackageVendorRepository
    {
    }
}
