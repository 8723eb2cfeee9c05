namespace CalvoVio.Model.Repository.Interface
{
    /// <summary>
    /// Contract for flex button records.
    /// </summary>
    public interface IFlexButtonRepository
    {
        string GetFlexUrlPlaceHolder(string QueryData, int Id, int SecurityKeyId, string flexURLLink);
    }
}
