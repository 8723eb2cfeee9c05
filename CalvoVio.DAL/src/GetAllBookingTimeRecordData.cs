/*
 * Booking time record with no base class, keyed by TimeRecordID.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetAllBookingTimeRecordData
    {
        [Key]
        public int TimeRecordID { get; set; }

        public int UserID { get; set; }

        public string Name { get; set; }

        public string ProjectName { get; set; }

        public string ProjectPhaseName { get; set; }
        /// <summary>
        /// BookingDate is nullable, while FromTime and ToTime are required TimeSpan values held
        /// apart from the date.
        /// </summary>
        public DateTime? BookingDate { get; set; }
        public TimeSpan FromTime { get; set; }
        public TimeSpan ToTime { get; set; }
        public string Description { get; set; }
    }
}
