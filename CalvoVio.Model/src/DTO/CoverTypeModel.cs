/*
 * Pairs a cover type ID with its name.
 */
namespace CalvoVio.Model.DTO
{
    public class CoverTypeModel
    {
        public int CoverTypeID { get; set; }
        public string CoverTypeName { get; set; }
    }
}
