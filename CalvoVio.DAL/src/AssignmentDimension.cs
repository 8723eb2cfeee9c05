/*
 * Join entity tying an assignment to a security setting and a dimension value, each by a required
 * int id.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AssignmentDimension : BaseModel<int?>
    {
        [Key]
        public int AssignmentDimensionID { get; set; }

        public int AssignmentID { get; set; }

        public int SecuritySettingID { get; set; }

        public int DimensionValueID { get; set; }
    }
}
