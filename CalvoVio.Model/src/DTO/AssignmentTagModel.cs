/*
 * Links a tag to an assignment, with the tag's name and a usage count.
 */
namespace CalvoVio.Model.DTO
{
    public class AssignmentTagModel
    {
        public int AssignmentTagID { get; set; }
        public int TagID { get; set; }
        public int AssignmentID { get; set; }
        public string TagName { get; set; }
        public int TagCount { get; set; }
    }
}
