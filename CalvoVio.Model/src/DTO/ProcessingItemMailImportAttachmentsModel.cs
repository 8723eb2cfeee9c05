/*
 * Holds one attachment as a file name, MIME type and string content tagged with DataSource and
 * DataID; the nullable Selected also allows null.
 */
namespace CalvoVio.Model.DTO
{
    public class ProcessingItemMailImportAttachmentsModel
    {
        public int Id { get; set; }
        public string DataSource { get; set; }
        public int DataID { get; set; }
        public string FileName { get; set; }        
        public string FileData { get; set; }
        public string MimeType { get; set; }
        public bool? Selected { get; set; }
    }
}
