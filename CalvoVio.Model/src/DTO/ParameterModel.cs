/*
 * Defines a parameter: its name, label, type code and data string, multi-select, active and
 * deleted flags, and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class ParameterModel
    {
        public int ParameterID { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
        public Nullable<int> Type { get; set; }
        public string ParameterData { get; set; }
        /// <summary>
        /// These three flags are nullable, so each can be true, false or unset.
        /// </summary>
        public Nullable<bool> IsMultiSelect { get; set; }
        public Nullable<bool> IsActive { get; set; }
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<int> CreatedUser { get; set; }
        public Nullable<int> UpdatedUser { get; set; }
        public Nullable<System.DateTime> CreatedAt { get; set; }
        public Nullable<System.DateTime> UpdatedAt { get; set; }
    }
}
