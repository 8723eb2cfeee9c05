/*
 * One email record with its template, security key, key field and value, placeholder details,
 * addresses, subject, HTML and text bodies, and processing state.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EmailLogModel
    {
        public int EmailLogID { get; set; }
        public int EmailTemplateID { get; set; }
        public int SecurityKeyID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public string PlaceholderDetails { get; set; }
        public string FromEmail { get; set; }
        public string ToEmail { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string TextBody { get; set; }
        /// <summary>
        /// IsProcessed is a plain bool that defaults to false, while ProcessedAt is nullable, and
        /// this class does not tie the two together.
        /// </summary>
        public bool IsProcessed { get; set; }
        public DateTime? CreatedAt { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? ProcessedAt { get; set; }
    }
}
