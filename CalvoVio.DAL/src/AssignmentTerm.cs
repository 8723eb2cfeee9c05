/*
 * Join entity pairing an assignment with a term, without BaseModel audit fields.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class AssignmentTerm
    {
        [Key]
        public int AssignmentTermID { get; set; }

        public int AssignmentID { get; set; }

        public int TermID { get; set; }
    }
}
