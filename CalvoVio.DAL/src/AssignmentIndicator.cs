/*
 * Join entity ordering indicators within an assignment through DisplayOrder; it carries no
 * BaseModel audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AssignmentIndicator 
    {
        [Key]
        public int AssignmentIndicatorID { get; set; }

        public int AssignmentID { get; set; }

        public int IndicatorID { get; set; }

        public int DisplayOrder { get; set; }
    }
}
