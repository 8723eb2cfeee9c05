/*
 * Holds only an AssignmentID, which is also its key.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAssignmentCount
    {
        [Key]
        public int AssignmentID { get; set; }
    }
}
