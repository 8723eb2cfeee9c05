/*
 * Describes a configured link: its name, URL and description, the tab and security key it belongs
 * to (by ID and by name), status flags, query text and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexURLModel
    {
        public int FlexURLID { get; set; }
        public string FlexURLName { get; set; }
        public string FlexURLLink { get; set; }
        public int TabID { get; set; }
        public string TabName { get; set; }
        public int SecurityKeyID { get; set; }
        public string SecurityKeyName { get; set; }
        /// <summary>
        /// These flags are nullable, so each can be true, false or unset, and callers must decide
        /// how null is treated.
        /// </summary>
        public Nullable<bool> IsActive { get; set; }
        public string Description { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        /// <summary>
        /// A nullable int, not a string like FlexURLLink.
        /// </summary>
        public Nullable<int> TargetURL { get; set; }
        public string QueryData { get; set; }
        public Nullable<bool> GetBackofficeLoginToken { get; set; }
        public Nullable<bool> Hidden { get; set; }
    }
}
