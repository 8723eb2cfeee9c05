/*
 * Entity for an email record: template and security key links, a key field and value pair,
 * placeholder details, from, to, CC and BCC addresses, subject, HTML and text bodies, and
 * processing state.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    /// <summary>
    /// Entity class for EmailLog
    /// </summary>
    public class EmailLog:BaseModel<int?>
    {
        #region "Properties"

        [Key]
        public int EmailLogID{ get; set; }
        public int EmailTemplateID { get; set; }
        public int SecurityKeyID { get; set; }
        public string KeyField{ get; set; }
        public string KeyValue{ get; set; }
        public string PlaceholderDetails { get; set; }
        public string FromEmail { get; set; }
        public string ToEmail { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string TextBody { get; set; }
        /// <summary>
        /// IsProcessed is a plain bool that starts false, while ProcessedAt is nullable and stays
        /// null until set.
        /// </summary>
        public bool IsProcessed { get; set; }
        public DateTime? ProcessedAt { get; set; }
        #endregion
    }
}
