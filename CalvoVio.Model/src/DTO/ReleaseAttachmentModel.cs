/*
 * Records one file attached to a release: the release ID, the stored path, a display name and
 * audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ReleaseAttachmentModel
    {
        public int ReleaseAttachmentID { get; set; }
        public int ReleaseID { get; set; }
        /// <summary>
        /// Holds the path as a plain string, and nothing here checks that it exists.
        /// </summary>
        public string ReleaseAttachmentPath { get; set; }
        public string AttachmentName { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
