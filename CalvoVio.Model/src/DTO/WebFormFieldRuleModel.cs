/*
 * Holds one validation rule for a web form field, with optional action, field, validation type and
 * field type IDs, the value to validate against, a label and audit fields.
 */
using System;

namespace CalvoVio.Model.DTO
{
    public class WebFormFieldRuleModel
    {
        public int WebFormFieldRuleID { get; set; }
        public int? WebFormFieldRuleActionID { get; set; }
        public int? WebFormFieldID { get; set; }
        public int? ValidationTypeID { get; set; }
        public string ValidationValue { get; set; }
        public int? WebFormFieldTypeID { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }

        public string Label { get; set; }
        /// <summary>
        /// Kept apart from WebFormFieldTypeID, and nothing here ties the two values together.
        /// </summary>
        public int? WebFormFieldType { get; set; }


    }
}
