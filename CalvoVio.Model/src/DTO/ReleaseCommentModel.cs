/*
 * Holds one comment on a release, with its text, a user name and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ReleaseCommentModel
    {
        public int ReleaseCommentID { get; set; }
        public int ReleaseID { get; set; }
        public string Description { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        /// <summary>
        /// A copied display value, separate from the CreatedUser and UpdatedUser IDs.
        /// </summary>
        public string UserName { get; set; }
    }
}
