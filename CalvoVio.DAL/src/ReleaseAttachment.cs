using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Table contains the attachments that are uploaded with a Release
    /// </summary>
    public class ReleaseAttachment : BaseModel<int?>
    {
        /// <summary>
        /// Release attachment ID
        /// </summary>
        [Key]
        public int ReleaseAttachmentID
        {
            // Key of the attachment row; one Release can own many attachments through ReleaseID.
            get;
            set;
        }

        /// <summary>
        /// Release ID
        /// </summary>
        public int ReleaseID
        {
            // Plain int with no navigation property, so nothing here enforces that the Release
            // exists.
            get;
            set;
        }

        /// <summary>
        /// Attached document Path
        /// </summary>
        public string ReleaseAttachmentPath
        {
            // Stores a path string only; the file itself lives outside the database.
            get;
            set;
        }

        /// <summary>
        /// Attached document name
        /// </summary>
        public string AttachmentName
        {
            get;
            set;
        }
    }
}
