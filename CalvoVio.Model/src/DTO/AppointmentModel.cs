/*
 * Carries one appointment as plain properties: a non-nullable date, an active flag, optional links
 * to a relation, lead or quote, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class AppointmentModel
    {
        public int AppointmentID { get; set; }
        public DateTime AppointmentDate { get; set; }
        public bool IsActive { get; set; }
        public int? RelationID { get; set; }
        public int? LeadID { get; set; }
        public int? QuoteID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }

        /// <summary>
        /// A string form of the appointment date, kept apart from AppointmentDate; nothing here
        /// keeps the two in step.
        /// </summary>
        public string SelectAppointmentDate { get; set; }
    }
}
