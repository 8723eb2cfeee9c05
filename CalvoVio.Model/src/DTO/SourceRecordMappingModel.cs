/*
 * Binds a source record to a web form through a response code, with a key field, security key,
 * status, title, name and timestamps.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class SourceRecordMappingModel
    {
        public int SourceRecordBindingID { get; set; }
        public int KeyField { get; set; }
        public int SecurityKeyID { get; set; }
        public int SourceRecordID { get; set; }
        public string ResponseCode { get; set; }
        public int WebFormID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Status is a plain int, and the class gives no meaning to its values.
        /// </summary>
        public int Status { get; set; }
        public string Name { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
