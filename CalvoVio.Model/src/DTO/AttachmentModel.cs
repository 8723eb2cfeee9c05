/*
 * Holds an attachment's file content as a string with its MIME type, plus a nullable data link and
 * a nullable presence flag.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AttachmentModel
    {
        public int Id { get; set; }
        public string FileData { get; set; }
        public string MimeType { get; set; }
        public Nullable<int> DataID { get; set; }
        public Nullable<bool> HasAttachment { get; set; }
    }
}
