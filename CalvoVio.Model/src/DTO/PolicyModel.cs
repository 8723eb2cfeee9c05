/*
 * Carries a policy with its relation, lead, quote, status, employee and category references, its
 * dates and reminder, display names for those IDs, and the ID of one policy version.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class PolicyModel
    {
        public int PolicyID { get; set; }
        public int? RelationID { get; set; }
        public int? LeadID { get; set; }
        public int? QuoteID { get; set; }
        public string ExternalReference { get; set; }
        public int? StatusID { get; set; }
        public int? EmployeeID { get; set; }
        public DateTime? Date { get; set; }
        public string Comments { get; set; }
        public int? QuoteCategoryID { get; set; }
        public DateTime? ReminderDate { get; set; }
        public bool? IsFinalPolicy { get; set; }
        public int? ExternalRelationID { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string RelationName { get; set; }
        public string CategoryName { get; set; }
        public string StatusName { get; set; }
        public string ExternalRelationName { get; set; }
        /// <summary>
        /// These are text copies of ReminderDate and Date; the class does not derive them, so they
        /// stay null unless set.
        /// </summary>
        public string stringReminderDate { get; set; }
        public string stringDate { get; set; }
        public string EmployeeName { get; set; }
        public int PolicyVersionID { get; set; }
        public string EmailAddress { get; set; }
        public bool? ApplyToQuotes { get; set; }
        /// <summary>
        /// count is a nullable long that whoever fills the model must set; the class never computes
        /// it.
        /// </summary>
        public long? count { get; set; }
        public string LastName { get; set; }
    }
}
