/*
 * Appointment record keyed by AppointmentID, with a nullable QuoteID link.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAppointmentDataByQuote
    {
        [Key]
        public int AppointmentID { get; set; }
        /// <summary>
        /// AppointmentDate is a string, not a DateTime, so date handling falls to callers.
        /// </summary>
        public string AppointmentDate { get; set; }
        public Boolean IsActive { get; set; }
        public string RelationName { get; set; }
        public int? QuoteID { get; set; }
        public string ExternalReference { get; set; }
        public string RelationExternalReference { get; set; }
    }
}
