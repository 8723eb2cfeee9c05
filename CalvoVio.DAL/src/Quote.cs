/*
 * Entities and read shapes around quotes. Quote is the main row, with optional links to a
 * relation, lead, status, employee, category and a ParentQuoteID. Attachments, files,
 * interactions, cancellation reasons and existing equipment situations each link back through a
 * required QuoteID. QuoteCategory and QuoteKind are lookups with active and deleted flags.
 * QuoteAndVersionWithOtherData and QuoteBadge flatten a quote together with names, totals, or a
 * badge level and icon.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;

namespace CalvoVio.DAL.Entity
{
    public class Quote : BaseModel<int?>
    {
        [Key]
        public int QuoteID { get; set; }
        public int? RelationID { get; set; }
        public int? LeadID { get; set; }
        public string ExternalReference { get; set; }
        public int? StatusID { get; set; }
        public int? EmployeeID { get; set; }
        public DateTime? Date { get; set; }
        public int? QuoteType { get; set; }
        public string Comments { get; set; }
        public int? QuoteCategoryID { get; set; }
        public DateTime? ReminderDate { get; set; }
        /// <summary>
        /// IsFinalQuote, AssignedToPolicy and IsSourceRecordResponseCode are bool?, so a check like
        /// AssignedToPolicy == true is false for null, and AssignedToPolicy ?? false turns null
        /// into false.
        /// </summary>
        public bool? IsFinalQuote { get; set; }
        public int? ExternalRelationID { get; set; }
        public bool? AssignedToPolicy { get; set; }
        public bool? IsSourceRecordResponseCode { get; set; }
        public int? ParentQuoteID { get; set; }
    }

    public class QuoteAndVersionWithOtherData
    {
        [Key]
        public int QuoteID { get; set; }
        /// <summary>
        /// RelationID is a non-nullable int here while Quote.RelationID is int?, so a quote with no
        /// relation cannot be loaded into this shape.
        /// </summary>
        public int RelationID { get; set; }
        public string RelationName { get; set; }
        public int? QuoteCategoryID { get; set; }
        public int? QuoteType { get; set; }
        public string CategoryName { get; set; }
        public string QuoteTypeName { get; set; }
        /// <summary>
        /// TotalSumOfPrice and NumberOFQuoteVersion are nullable, so they read as null, not 0, when
        /// no value is present.
        /// </summary>
        public decimal? TotalSumOfPrice { get; set; }
        public int? NumberOFQuoteVersion { get; set; }
    }

    public class QuoteAttachment : BaseModel<int?>
    {
        [Key]
        public int QuoteAttachmentID { get; set; }
        public int QuoteID { get; set; }
        public string QuoteAttachmentPath { get; set; }
        public string AttachmentName { get; set; }
    }

    public class QuoteBadge
    {
        [Key]
        public int QuoteID { get; set; }
        public int? ParentQuoteID { get; set; }
        public string ExternalReference { get; set; }
        public int? StatusID { get; set; }
        public int? QuoteCategoryID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public string Level { get; set; }
        public string Icon { get; set; }
        public string CategoryName { get; set; }
        public string StatusName { get; set; }
    }

    public class QuoteCancellationReason : BaseModel<int?>
    {
        [Key]
        public int QuoteCancellationReasonID { get; set; }
        public string CancellationComment { get; set; }
        public int QuoteID { get; set; }
        /// <summary>
        /// QualityQuote is a required int and reads as 0 when unset, while CancellationReasonID may
        /// be null and CancellationComment holds free text.
        /// </summary>
        public int QualityQuote { get; set; }
        public int? CancellationReasonID { get; set; }
    }

    public class QuoteCategory : BaseModel<int?>
    {
        [Key]
        public int QuoteCategoryID { get; set; }
        public string CategoryName { get; set; }
        public string CategoryDescription { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// ItemGroupIDs and EquipmentTypesIDs keep their id sets as single strings rather than as
        /// link rows, so the list format depends on the code that reads and writes them.
        /// </summary>
        public string ItemGroupIDs { get; set; }
        public string EquipmentTypesIDs { get; set; }
        public bool? IsDeleted { get; set; }
        /// <summary>
        /// Despite the Is prefix this is an int?, not a bool.
        /// </summary>
        public int? IsSignedStatus { get; set; }
        public string ExternalReference { get; set; }
    }

    public class QuoteExistingSituation
    {
        [Key]
        public int QuoteExistingSituationID { get; set; }
        public int QuoteID { get; set; }
        public int EquipmentBrandID { get; set; }
        public string EquipmentModel { get; set; }
        public int EquipmentSituationID { get; set; }
        /// <summary>
        /// EquipmentReplace and EquipmentRented are plain bools that read as false when unset.
        /// </summary>
        public bool EquipmentReplace { get; set; }
        public bool EquipmentRented { get; set; }
        public int DisplayOrder { get; set; }
    }

    public class QuoteFile : BaseModel<int?>
    {
        [Key]
        public int QuoteFileID { get; set; }
        public int QuoteID { get; set; }
        public string ExportFilePath { get; set; }
        public string FileType { get; set; }
        public string ExportFileNo { get; set; }
        public string DocumentName { get; set; }
    }

    public class QuoteInteraction : BaseModel<int?>
    {
        [Key]
        public int QuoteInteractionID { get; set; }
        public int QuoteID { get; set; }
        public string SubjectText { get; set; }
        public string Remarks { get; set; }
        public bool? IsFlowmailer { get; set; }
        public int? Status { get; set; }
        public DateTime? ReminderDate { get; set; }
        public string FlowmailerMessageID { get; set; }
        /// <summary>
        /// The To, CC, BCC and From addresses are one string each, so any list of recipients shares
        /// a single field.
        /// </summary>
        public string QuoteToEmail { get; set; }
        public string QuoteCCEmail { get; set; }
        public string QuoteBCCEmail { get; set; }
        public string QuoteFromEmail { get; set; }
        public string CancellationReasonName { get; set; }
        public string FileAttachmentName { get; set; }
        public int? InteractionTypeID { get; set; }
        public string UniqueID { get; set; }
        /// <summary>
        /// FileAttachmentID is a string, not an int, and sits beside FileAttachmentName with no
        /// declared link to a file row.
        /// </summary>
        public string FileAttachmentID { get; set; }
        public string InteractionAction { get; set; }
    }

    /// <summary>
    /// Shares QuoteFileID, QuoteID, ExportFilePath, FileType and DocumentName with QuoteFile, but
    /// has no ExportFileNo and no BaseModel&lt;int?&gt; base.
    /// </summary>
    public class QuoteInteractionAttachment
    {
        [Key]
        public int QuoteFileID { get; set; }
        public int QuoteID { get; set; }
        public string ExportFilePath { get; set; }
        public string FileType { get; set; }
        public string DocumentName { get; set; }
    }

    public class QuoteKind : BaseModel<int?>
    {
        [Key]
        public int QuoteKindID { get; set; }
        public string QuoteKindName { get; set; }
        public string QuoteKindDescription { get; set; }
        public string QuoteKindCode { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Recurrent is a plain bool, while IsDeleted is bool? and can be null.
        /// </summary>
        public bool Recurrent { get; set; }
        public bool? IsDeleted { get; set; }
    }
}
