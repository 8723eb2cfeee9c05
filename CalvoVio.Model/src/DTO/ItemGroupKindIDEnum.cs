namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// Default ItemGroupKindID of the additions and deductions groups (the ids
    /// QuoteVersionItemMappingRepository sets); the member names are also matched as text.
    /// </summary>
    public enum ItemGroupKindIDEnum
    {
        Addtions = 1,
        Deductions = 2
    }
}
