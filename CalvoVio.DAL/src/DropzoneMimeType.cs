/*
 * Links a dropzone setting to a MIME type, with a nullable storage service number and a nullable
 * file size.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class DropzoneMimeType
    {
        [Key]
        public int DropzoneMimeTypeID { get; set; }
        public int? DropzoneSettingID { get; set; }
        public int? MimeTypeID { get; set; }
        public int? StorageService { get; set; }
        public decimal? FileSize { get; set; }
    }
}
