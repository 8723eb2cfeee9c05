/*
 * Entity for a named assignment with a required active flag, a nullable deleted flag and id lists
 * held as strings.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;

    public class Assignment : BaseModel<int?>
    {
        [Key]
        public int AssignmentID { get; set; }

        public string AssignmentName { get; set; }

        public bool IsActive { get; set; }

        public bool? IsDeleted { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Both id lists are plain strings; nothing in the type checks their format.
        /// </summary>
        public string EmailTemplateIds { get; set; }

        public string CustomPageIds { get; set; }
    }
}
