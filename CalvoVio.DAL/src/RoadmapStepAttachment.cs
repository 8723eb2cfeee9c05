/*
 * Records one file attached to a roadmap step: where it is stored, its name and its type, tied to
 * the step by RoadmapstepID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// RoadmapStepAttachment
    /// </summary>
    public class RoadmapStepAttachment : BaseModel<int?>
    {
        /// <summary>
        /// RoadmapStepAttachmentID
        /// </summary>
        [Key]
        public int RoadmapStepAttachmentID
        {
            get;
            set;
        }

        public string RoadmapStepAttachmentPath
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable int, so an attachment always carries a step ID, which is 0 if never set.
        /// </summary>
        public int RoadmapstepID
        {
            get;
            set;
        }

        public string AttachmentName
        {
            get;
            set;
        }

        public int AttachmentTypeID
        {
            get;
            set;
        }
    }
}
