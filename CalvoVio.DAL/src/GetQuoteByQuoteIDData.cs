/*
 * Quote entity on BaseModel<Int32?>, keyed by QuoteID. It has nullable ids for relation, lead,
 * status, employee, category, external relation and parent quote, plus matching name strings.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetQuoteByQuoteIDData : BaseModel<Int32?>
    {
        [Key]
        public int QuoteID { get; set; }

        public int? RelationID { get; set; }

        public int? LeadID { get; set; }

        public string ExternalReference { get; set; }
        public int? StatusID { get; set; }
        public int? EmployeeID { get; set; }
        public DateTime? Date { get; set; }
        /// <summary>
        /// QuoteType is a nullable int code, and its text sits in QuoteTypeName.
        /// </summary>
        public int? QuoteType { get; set; }
        public string Comments { get; set; }
        public int? QuoteCategoryID { get; set; }
        public DateTime? ReminderDate { get; set; }
        /// <summary>
        /// The flags here are all nullable bools, so null is distinct from false.
        /// </summary>
        public bool? IsFinalQuote { get; set; }
        public int? ExternalRelationID { get; set; }
        public bool? AssignedToPolicy { get; set; }
        public bool? IsSourceRecordResponseCode { get; set; }

        public string RelationName { get; set; }

        public string QuoteTypeName { get; set; }

        public string CategoryName { get; set; }

        public string StatusName { get; set; }

        public string ExternalRelationName { get; set; }

        /// <summary>
        /// ParentQuoteID is nullable, so a quote may have no parent.
        /// </summary>
        public int? ParentQuoteID { get; set; }
    }
}
