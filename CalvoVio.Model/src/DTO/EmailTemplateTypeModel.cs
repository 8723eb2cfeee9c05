/*
 * An email template type with its name and the security key it belongs to.
 */
namespace CalvoVio.Model.DTO
{
    public class EmailTemplateTypeModel
    {
        public int SecurityKeyID { get; set; }
        public int EmailTemplateTypeID { get; set; }
        public string EmailTemplateTypeName { get; set; }
    }
}
