/*
 * Links a dimension value to a document through SynergyPortalDocumentID, keyed by
 * DocumentDimensionID, with Name and DimensionTitle strings.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAssignDocumentDimension
    {
        [Key]
        public int DocumentDimensionID { get; set; }
        public int DimensionValueID { get; set; }
        public int SynergyPortalDocumentID { get; set; }
        public string Name { get; set; }
        public string DimensionTitle { get; set; }
    }
}
