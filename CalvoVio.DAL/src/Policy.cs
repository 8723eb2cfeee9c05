/*
 * Holds one policy, optionally tied to a relation, a lead, an employee, a status, a quote category
 * and an external relation, with a date, a reminder date and comments.
 */
using System;

using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class Policy : BaseModel<int?>
    {
        [Key]
        public int PolicyID {get; set;}
        public int? RelationID {get; set;}
        public int? LeadID {get; set;}
        public string ExternalReference {get; set;}
        public int? StatusID {get; set;}
        public int? EmployeeID {get; set;}
        public DateTime? Date {get; set;}
        public string Comments {get; set;}
        public int? QuoteCategoryID {get; set;}
        public DateTime? ReminderDate {get; set;}	
        /// <summary>
        /// IsFinalPolicy and ApplyToQuotes are bool?, so a null value must be handled apart from
        /// false.
        /// </summary>
        public bool? IsFinalPolicy {get; set;}	
        public int? ExternalRelationID { get; set; }
        public bool? ApplyToQuotes { get; set; }
    }
}
