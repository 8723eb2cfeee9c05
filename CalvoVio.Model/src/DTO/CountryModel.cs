/*
 * Describes a country by name and code, with an input mask, nullable active and deleted flags, and
 * audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CountryModel
    {
        public int CountryID { get; set; }
        public string CountryName { get; set; }
        /// <summary>
        /// The mask is stored as a plain string; nothing here applies or checks it.
        /// </summary>
        public string InputMask { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public string CountryCode { get; set; }
    }
}
