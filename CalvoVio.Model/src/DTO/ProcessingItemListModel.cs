/*
 * Holds one row of a processing item list: type, source and status by ID and name, a final flag, a
 * title, a reminder, output XML, attached file data with its MIME type, and a count.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ProcessingItemListModel
    {
        /// <summary>
        /// count is a long carried on each row, and the class never sets it itself.
        /// </summary>
        public long count { get; set; }

        public int Id { get; set; }
        public int AttachmentId { get; set; }
        public int ProcessingItemTypeId { get; set; }
        public int ProcessingSourceId { get; set; }
        public DateTime? Reminder { get; set; }
        /// <summary>
        /// RelationId is a string here, not an int.
        /// </summary>
        public string RelationId { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string OutputXML { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? CreatedUser { get; set; }

        public int? UpdatedUser { get; set; }
        public string TypeName { get; set; }
        public string SourceName { get; set; }
        public string StatusName { get; set; }
        public bool IsFinal { get; set; }
        public int StatusId { get; set; }
        public string Title { get; set; }
        
        public string FileData { get; set; }
        public string MimeType { get; set; }

    }
}
