/*
 * One imported email, with its sender, recipient, subject, text and HTML bodies, raw XML, import
 * log and processed flag.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EmailImportModel
    {
        public string Body { get; set; }
        public string BodyHTML { get; set; }
        public string From { get; set; }
        /// <summary>
        /// CreatedAt is not nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        public bool? IsProcessed { get; set; }
        /// <summary>
        /// EmailDate and EmailTime are nullable ints, not DateTime values.
        /// </summary>
        public int? EmailDate { get; set; }
        public string Subject { get; set; }
        public int EmailImportID { get; set; }
        public string To { get; set; }
        public string XML { get; set; }
        public int EmailLogUniqueID { get; set; }
        public int? EmailTime { get; set; }
        public string EmailImportLog { get; set; }
    }
}
