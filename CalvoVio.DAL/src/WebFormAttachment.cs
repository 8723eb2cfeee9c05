/*
 * Stores one file submitted for a web form field: its data as a string, MIME type, file name,
 * security key, XPath and download settings.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;
    
    public class WebFormAttachment
    {
        [Key]
        public int WebFormAttachmentId { get; set; }
        public int SourceRecordID { get; set; }
        public int WebFormID { get; set; }
        public int WebFormFieldID { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string FileData { get; set; }
        public string MimeType { get; set; }
        public string FileName { get; set; }
        public string SecurityKey { get; set; }
        /// <summary>
        /// DownloadCount, DownloadExpireDate and IsActiveDownload are all nullable, so a row may
        /// carry none of them. CreatedAt is the only required date here.
        /// </summary>
        public Nullable<int> DownloadCount { get; set; }
        public Nullable<System.DateTime> DownloadExpireDate { get; set; }
        public Nullable<bool> IsActiveDownload { get; set; }
        public string Xpath { get; set; }
    }
}
