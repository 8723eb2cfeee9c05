/*
 * Records, per security key, whether the flex table is enabled, with the key's name and audit
 * fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class FlexTableSettingModel
    {
        public int FlexTableSettingID { get; set; }
        public int SecurityKeyID { get; set; }
        /// <summary>
        /// Plain bool, so an unset value reads as false.
        /// </summary>
        public bool EnableFlexTable { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public string SecurityKeyName { get; set; }

    }
}
