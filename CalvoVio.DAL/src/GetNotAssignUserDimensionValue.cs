/*
 * Has the same members as the document variant: a DimensionValueID key, DimensionID, Name and
 * DimensionTitle.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetNotAssignUserDimensionValue
    {
        [Key]
        public int DimensionValueID { get; set; }
        public int DimensionID { get; set; }
        public string Name { get; set; }
        public string DimensionTitle { get; set; }
    }
}
