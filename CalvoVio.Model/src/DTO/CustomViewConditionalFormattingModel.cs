/*
 * One conditional formatting rule of a custom view, tied to a module column, with its condition,
 * value or value range, formatting and order.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class CustomViewConditionalFormattingModel
    {
        public int ConditionalFormattingID { get; set; }
        public int CustomViewID { get; set; }
        public int ModuleColumnID { get; set; }
        public string ModuleColumnName { get; set; }
        /// <summary>
        /// Condition is an int while ConditionType is text, and this class keeps no link between
        /// them.
        /// </summary>
        public int Condition { get; set; }
        public string ConditionType { get; set; }
        public string ConditionValue { get; set; }
        public string ConditionValueTo { get; set; }
        public string FormattingValue { get; set; }
        /// <summary>
        /// OrderIndex is nullable, unlike the IDs above, so an unset order stays null.
        /// </summary>
        public int? OrderIndex { get; set; }
        public string ForColor { get; set; }
        public int? CreatedUser { get; set; }
        public int? UpdatedUser { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
