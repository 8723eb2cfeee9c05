namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// The user name an error is logged under; its name is written as text ("System").
    /// </summary>
    public enum ErrorTypeList
    {
        System
    }
}
