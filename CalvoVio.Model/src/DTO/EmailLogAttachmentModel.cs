/*
 * One attachment of a logged email, tied to it by EmailLogID, with its file name, UNC path, and
 * key field and value.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class EmailLogAttachmentModel
    {
        public int EmailLogAttachmentID { get; set; }
        public int EmailLogID { get; set; }
        public string KeyField { get; set; }
        public string KeyValue { get; set; }
        public int? CreatedUser { get; set; }
        public string Filename { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string UNCPath { get; set; }
    }
}
