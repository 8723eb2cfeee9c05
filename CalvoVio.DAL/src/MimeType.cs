/*
 * Lookup row tying a MIME type name to a file extension and a display title.
 */
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class MimeType
    {
        [Key]
        public int Id { get; set; }
        public string Title { get; set; }
        public string MimeTypeName { get; set; }
        public string FileExtension { get; set; }
    }
}
