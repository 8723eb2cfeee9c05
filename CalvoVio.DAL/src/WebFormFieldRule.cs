/*
 * Stores one field validation rule. Every reference is a nullable int, so any of them may be
 * unset, and ValidationValue is kept as plain text.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WebFormFieldRule : BaseModel<int?>
    {
        [Key]
        public int WebFormFieldRuleID { get; set; }
        public int? WebFormFieldRuleActionID { get; set; }
        public int? WebFormFieldID { get; set; }
        public int? WebFormFieldTypeID { get; set; }
        public int? ValidationTypeID { get; set; }
        public string ValidationValue { get; set; }
    }
}
