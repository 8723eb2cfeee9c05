namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for manage comment records.
    /// </summary>
    public interface IManageCommentRepository
    {
    }
}
