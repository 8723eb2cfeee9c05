/*
 * Describes a release: its name and date, deleted and active flags, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ReleaseModel
    {
        public int ReleaseID { get; set; }
        public string ReleaseName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime ReleaseDate { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
    }
}
