/*
 * Entity for a dated record linked by optional int ids to a relation, lead or quote, with two
 * external reference strings.
 */
namespace CalvoVio.DAL.Entity
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class Appointment : BaseModel<int?>
    {
        [Key]
        public int AppointmentID { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime AppointmentDate { get; set; }

        public bool IsActive { get; set; }

        public int? RelationID { get; set; }

        public int? LeadID { get; set; }

        public int? QuoteID { get; set; }

        public string ExternalReference { get; set; }
        public string RelationExternalReference { get; set; }
    }
}
