/*
 * Holds one time record activity with its name, an external reference and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class TimeRecordActivityModel
    {
        public int TimeRecordActivityID { get; set; }
        public string ActivityName { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string ExternalReference { get; set; }
    }
}
