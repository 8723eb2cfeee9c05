/*
 * Has no base class; pairs the setting link, storage service number and file size seen on
 * DropzoneMimeType with a title, MIME type name and file extension.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DropZoneMimeTypeWithOtherData
    {
        [Key]
        public int Id { get; set; }
        public string Title { get; set; }
        public string MimeTypeName { get; set; }
        public string FileExtension { get; set; }
        public decimal? FileSize { get; set; }
        public int? StorageService { get; set; }
        public int? DropzoneSettingID { get; set; }
        public int? MId { get; set; }
    }
}
