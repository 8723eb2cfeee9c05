/*
 * Describes one file uploaded against a web form field: its data held as a string, file name, MIME
 * type and size, download limits and preview dimensions.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebFormAttachmentModel
    {
        public int WebFormAttachmentId { get; set; }
        public string ResponseCode { get; set; }
        public int SourceRecordID { get; set; }
        public int WebFormID { get; set; }
        public int WebFormFieldID { get; set; }
        /// <summary>
        /// The file content is held as a string, not a byte array.
        /// </summary>
        public string FileData { get; set; }
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public float Filesize { get; set; }
        public string SecurityKey { get; set; }
        /// <summary>
        /// Nullable, so an attachment may have no download count, expiry or active-download flag
        /// set.
        /// </summary>
        public int? DownloadCount { get; set; }
        public DateTime? DownloadExpireDate { get; set; }
        public bool? IsActiveDownload { get; set; }
        public string Xpath { get; set; }
        public DateTime? CreatedAt { get; set; }
        public double PreViewWidth { get; set; }
        public double PreViewHeight { get; set; }
    }
}
