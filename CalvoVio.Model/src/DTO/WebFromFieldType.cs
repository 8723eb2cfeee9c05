namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// WebFormField.Type; 0 to 9 as CommanMethods.GetTypeNameByType names them, 10 time, 11
    /// attachment and 12 custom field as the form code tests them.
    /// </summary>
    public enum WebFromFieldType
    {
        ReadOnly = 0,
        Textbox = 1,
        Email = 2,
        Date = 3,
        Number = 4,
        Phone = 5,
        Textarea = 6,
        Dropdown = 7,
        Checkbox = 8,
        MultilineSelectList = 9,
        Time = 10,
        Attachment = 11,
        CustomField = 12,
        HtmlContent = 13,
        Hidden = 14
    }
}
