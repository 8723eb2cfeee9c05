/*
 * Base giving non-nullable created and updated times, which read as DateTime.MinValue if unset.
 */
namespace CalvoVio.DAL.Entity
{
    using System;

    public class DateTimeModel
    {
        public DateTime CreatedAt { get; set; }

        public DateTime UpdatedAt { get; set; }
    }
}
