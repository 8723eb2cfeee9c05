/*
 * Join entity pairing a tag with an assignment, without BaseModel audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AssignmentTag
    {
        [Key]
        public int AssignmentTagID { get; set; }

        public int TagID { get; set; }

        public int AssignmentID { get; set; }
    }
}
