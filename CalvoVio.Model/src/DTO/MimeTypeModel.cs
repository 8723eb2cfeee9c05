/*
 * Describes a file kind: its title, MIME type name and extension, an optional storage service, a
 * size and a dropzone setting.
 */
namespace CalvoVio.Model.DTO
{
    public class MimeTypeModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string MimeTypeName { get; set; }
        public string FileExtension { get; set; }
        public int? StorageService { get; set; }
        /// <summary>
        /// A nullable decimal, and its unit is not fixed by this class.
        /// </summary>
        public decimal? FileSize { get; set; }
        public int? DropzoneSettingID { get; set; }
        public int? MId { get; set; }
    }
}
