/*
 * Dimension value record keyed by DimensionValueID, with its DimensionID, Name and DimensionTitle.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetNotAssignDocumentDimension
    {
        [Key]
        public int DimensionValueID { get; set; }
        public int DimensionID { get; set; }
        public string Name { get; set; }
        public string DimensionTitle { get; set; }
    }
}
