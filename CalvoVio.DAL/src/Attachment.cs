/*
 * Entity storing file content as text together with its MIME type, plus the non-nullable
 * DateTimeModel timestamps.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public class Attachment: DateTimeModel
    {
        [Key]
        public int Id { get; set; }

        /// <summary>
        /// [MaxLength] with no number allows the largest length the store supports, and the column
        /// type is fixed to ntext.
        /// </summary>
        [Required]
        [Column(TypeName = "ntext")]
        [MaxLength]
        public string FileData { get; set; }

        [Required]
        public string MimeType { get; set; }

        public int? DataID { get; set; }

        public bool? HasAttachment { get; set; }
    }
}
