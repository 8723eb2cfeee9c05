/*
 * Sales entity on BaseModel<Int32?>, keyed by QuoteID. It combines quote fields with employee and
 * relation names, phone, zip code and search code.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetSalesData : BaseModel<Int32?>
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
        public string QuoteTypeName { get; set; }

        public string CategoryName { get; set; }
        public string Name { get; set; }
        public DateTime? ReminderDate { get; set; }
        public string EmployeeName { get; set; }
        public string RelationName { get; set; }
        public string Phone { get; set; }
        public string Zipcode { get; set; }
        public string SearchCode { get; set; }

        /// <summary>
        /// IsFinal is a required bool, so it is false when unset.
        /// </summary>
        public bool IsFinal { get; set; }
        /// <summary>
        /// count is a long, wider than the int ids, and starts lower-case.
        /// </summary>
        public long count { get; set; }
    }
}
