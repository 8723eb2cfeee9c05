/*
 * Links a portal document to a dimension value, and also carries the value's name and the ID and
 * title of its dimension.
 */
namespace CalvoVio.Model.DTO
{
    public class DocumentDimensionModel
    {
        public int SynergyPortalDocumentID { get; set; }
        public int DimensionValueID { get; set; }
        public int? UpdatedUser { get; set; }
        public int DocumentDimensionID { get; set; }
        public string Name { get; set; }
        public string DimensionTitle { get; set; }
        public int DimensionID { get; set; }
    }
}
