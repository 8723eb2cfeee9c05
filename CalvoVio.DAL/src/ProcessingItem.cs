/*
 * Entities for processing items. ProcessingItem is the main row and is tied by required int ids to
 * its status, type, source and attachment, each with a matching navigation property.
 * ProcessingItemType and ProcessingSource are small named lookups. ProcessingItemCustomField
 * describes per-type input fields with their validation text. The mail-import attachment and
 * settings classes have no base type.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class ProcessingItem : BaseModel<int?>
    {
        [Key]
        public int Id { get; set; }

        [Required]
        public string Title { get; set; }

        [Required]
        public int StatusId { get; set; }
        /// <summary>
        /// These navigation properties are not virtual, so Entity Framework 6 does not lazy-load
        /// them; they stay null unless the related rows are loaded, for example with Include.
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// Maps Reminder to a datetime2 column, which on SQL Server accepts dates before 1753 that
        /// the older datetime type rejects.
        /// </summary>
        [Column(TypeName = "datetime2")]
        public DateTime? Reminder { get; set; }

        [Required]
        public int ProcessingItemTypeId { get; set; }
        public ProcessingItemType ProcessingItemType { get; set; }

        [Required]
        public int ProcessingSourceId { get; set; }
        public ProcessingSource ProcessingSource { get; set; }

        [Required]
        public int AttachmentId { get; set; }
        public Attachment Attachment { get; set; }

        /// <summary>
        /// RelationId is a string here, unlike the int relation ids on other entities.
        /// </summary>
        public string RelationId { get; set; }
        public string OutputXML { get; set; }
    }

    public class ProcessingItemCustomField : BaseModel<int?>
    {
        [Key]
        public int ProcessingItemCustomFieldId { get; set; }
        public int ProcessingItemTypeID { get; set; }
        public string Label { get; set; }
        public string Description { get; set; }
        public bool Required { get; set; }
        public int CustomFieldTypeId { get; set; }
        public string Regexp { get; set; }
        public string ValidationMessage { get; set; }
        public bool Multiple { get; set; }
        public string Options { get; set; }
        public string Xpath { get; set; }
    }

    public class ProcessingItemMailImportAttachments
    {
        [Key]
        public int Id { get; set; }

        public string DataSource { get; set; }

        public int DataID { get; set; }

        public string FileName { get; set; }

        public string FileData { get; set; }

        public string MimeType { get; set; }

        public bool? Selected { get; set; }

    }

    public class ProcessingItemsSetting 
    {
        [Key]
        public int Id { get; set; }
        public string Name { get; set; }
        public string RegEx { get; set; }
    }

    public class ProcessingItemType : DateTimeModel
    {
        [Key]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }
    }

    public class ProcessingSource : DateTimeModel
    {
        [Key]
        public int Id { get; set; }

        [Required]
        public string Name { get; set; }
    }
}
