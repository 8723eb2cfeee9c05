/*
 * A managed comment entry with a name and a description. IsActive, IsDeleted and IsUpdated are all
 * nullable, so each can be true, false or unset, and the usual audit fields come with them.
 */
namespace CalvoVio.Model.DTO
{
    using System;

    public class ManageCommentModel
    {
        public int CommentID { get; set; }

        public string CommentName { get; set; }

        public string CommentDescription { get; set; }

        public bool? IsActive { get; set; }

        public bool? IsDeleted { get; set; }

        public bool? IsUpdated { get; set; }

        public DateTime? CreatedAt { get; set; }

        public DateTime? UpdatedAt { get; set; }

        public int? UpdatedUser { get; set; }

        public int? CreatedUser { get; set; }
    }
}
