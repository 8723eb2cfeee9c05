/*
 * Pairs a day name, which serves as the string key, with a nullable booking date.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalvoVio.DAL.Entity
{
    public class GetOpenWorkingHoursByUser
    {
        [Key]
        public string DayName { get; set; }
        public DateTime? BookingDate { get; set; }
    }
}
