/*
 * Pairs a web form validation type ID with its name.
 */
namespace CalvoVio.Model.DTO
{
    public class WebFormValidationTypeModel
    {
        public int WebFormValidationTypeID { get; set; }
        public string WebFormValidationTypeName { get; set; }

    }
}
