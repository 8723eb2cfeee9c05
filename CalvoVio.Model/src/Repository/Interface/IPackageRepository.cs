namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for package records.
    /// </summary>
    public interface IPackageRepository
    {
    }
}
