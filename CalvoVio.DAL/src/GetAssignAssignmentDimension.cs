/*
 * Links one dimension value to one assignment, keyed by AssignmentDimensionID, and carries the
 * value's Name and DimensionTitle.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAssignAssignmentDimension
    {
        [Key]
        public int AssignmentDimensionID { get; set; }
        public int DimensionValueID { get; set; }
        public int AssignmentID { get; set; }
        public string Name { get; set; }
        public string DimensionTitle { get; set; }
        
    }
}
