/*
 * Pairs a web form field with a section of a web form by their IDs, with the field's label and an
 * int type code.
 */
namespace CalvoVio.Model.DTO
{
    public class GetAssignWebFormFieldSectionModel
    {
        public int WebFormFieldSectionID { get; set; }
        public int WebFormID { get; set; }
        public int WebFormFieldID { get; set; }
        public string Label { get; set; }
        public int WebFormSectionID { get; set; }
        public int Type { get; set; }
    }
}
