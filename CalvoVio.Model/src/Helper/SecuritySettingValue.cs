namespace CalvoVio.Helper.Constant
{
    /// <summary>
    /// SecuritySettingID values of permission rows; 2 is the setting the other
    /// permission lookups test as a literal.
    /// </summary>
    public enum SecuritySettingValue
    {
        Invisible = 2
    }
}
