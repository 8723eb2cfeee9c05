/*
 * Describes one file attached to a plan: its stored path and name, its attachment type by ID and
 * display name, the plan's name, and optional audit data.
 */
namespace CalvoVio.Model.DTO
{
    public class PlanAttachmentModel
    {
        public int PlanAttachmentID { get; set; }
        public string PlanAttachmentPath { get; set; }
        public int PlanID { get; set; }
        public string PlanName { get; set; }
        public string AttachmentName { get; set; }
        public int AttachmentTypeID { get; set; }
        public string AttachmentTypeName { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public System.DateTime? CreatedAt { get; set; }
        public System.DateTime? UpdatedAt { get; set; }
    }
}
