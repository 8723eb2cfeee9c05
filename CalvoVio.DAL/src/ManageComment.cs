/*
 * Stores a named comment with a description and three nullable flags for active, deleted and
 * updated state, keyed by CommentID.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class ManageComment : BaseModel<int?>
    {
        [Key]
        public int CommentID {get; set;}
        public string CommentName {get; set;}
        public string CommentDescription {get; set;}
        public bool? IsActive {get; set;}
        public bool? IsDeleted {get; set;}
        public bool? IsUpdated { get; set; }
    }
}
