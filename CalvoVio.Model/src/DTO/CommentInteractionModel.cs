/*
 * Describes a comment interaction by name and description under a security key, with nullable
 * active, deleted and updated flags and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CommentInteractionModel
    {
        public int CommentInteractionID { get; set; }
        public string CommentName { get; set; }
        public string CommentDescription { get; set; }
        /// <summary>
        /// The key is a plain int, paired with SecurityKeyName so the name travels alongside the
        /// ID.
        /// </summary>
        public int SecurityKey { get; set; }
        public string SecurityKeyName { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<bool> IsUpdated { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
