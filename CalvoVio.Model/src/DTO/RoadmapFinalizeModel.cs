/*
 * Carries an assignment ID and a roadmap ID, comments, and two optional flags for accomplishment
 * and student finish.
 */
namespace CalvoVio.Model.DTO
{
    public class RoadmapFinalizeModel
    {
        public int AssignmentID { get; set; }
        public int RoadmapID { get; set; }
        public string Comments { get; set; }
        public bool? IsAssignmentAccomplished { get; set; }
        public bool? IsStudentFinished { get; set; }
    }
}
