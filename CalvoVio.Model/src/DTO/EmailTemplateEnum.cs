namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// EmailTemplateTypeID of the lead mail templates.
    /// </summary>
    public enum EmailTemplateEnum
    {
        LeadConfirmEmail = 1,
        SendEmailFormat = 2
    }
}
