/*
 * Allows one MIME type on a dropzone setting, with a decimal file size and a storage service
 * number.
 */
namespace CalvoVio.Model.DTO
{
    public class DropzoneMimeTypeModel
    {
        public int DropzoneMimeTypeID { get; set; }
        public int? DropzoneSettingID { get; set; }
        public decimal? FileSize { get; set; }
        public int? MimeTypeID { get; set; }
        public int? StorageService { get; set; }
    }
}
