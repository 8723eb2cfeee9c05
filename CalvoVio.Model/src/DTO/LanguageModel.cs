/*
 * Describes a language: its name, description and code, an active flag and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class LanguageModel
    {
        public int LanguageID { get; set; }
        public string LanguageName { get; set; }
        public string LanguageDescription { get; set; }
        public string LanguageCode { get; set; }
        /// <summary>
        /// Plain bool, so an unset language reads as inactive.
        /// </summary>
        public bool IsActive { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
    }
}
