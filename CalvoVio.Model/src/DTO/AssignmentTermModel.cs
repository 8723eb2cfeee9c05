/*
 * Links a term to an assignment, with the term's name and a usage count.
 */
namespace CalvoVio.Model.DTO
{
    public class AssignmentTermModel
    {
        public int AssignmentTermID { get; set; }
        public int AssignmentID { get; set; }
        public string TermName { get; set; }
        public int TermID { get; set; }
        public int TermCount { get; set; }
    }
}
