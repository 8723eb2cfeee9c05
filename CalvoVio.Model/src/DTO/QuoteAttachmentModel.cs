using System;

namespace CalvoVio.Model.DTO
{
    /// <summary>
    /// This details Provide the Quote Attachment fields
    /// </summary>
    public class QuoteAttachmentModel
    {
        /// <summary>
        /// Get and Set the QuoteAttachmentID
        /// </summary>
        public int QuoteAttachmentID { get; set; }
        /// <summary>
        /// Get and Set the QuoteID
        /// </summary>
        public int QuoteID { get; set; }
        /// <summary>
        /// Get and Set the QuoteAttachmentPath
        /// </summary>
        public string QuoteAttachmentPath { get; set; }
        /// <summary>
        /// Get and Set the AttachmentName
        /// </summary>
        public string AttachmentName { get; set; }
        /// <summary>
        /// Get and Set the UpdatedUser
        /// </summary>
        public int? UpdatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedUser
        /// </summary>
        public int? CreatedUser { get; set; }
        /// <summary>
        /// Get and Set the CreatedAt
        /// </summary>
        public DateTime? CreatedAt { get; set; }
        /// <summary>
        /// Get and Set the UpdatedAt
        /// </summary>
        public DateTime? UpdatedAt { get; set; }

    }
}
