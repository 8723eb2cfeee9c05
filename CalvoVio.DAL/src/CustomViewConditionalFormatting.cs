/*
 * Entity for one formatting rule of a view on a module column: a condition code, its type and
 * values as text, a formatting value, a colour and an order.
 */
namespace CalvoVio.DAL.Entity
{
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;

    public class CustomViewConditionalFormatting : BaseModel<int?>
    {
        [Key]
        public int ConditionalFormattingID { get; set; }

        public int ModuleColumnID { get; set; }

        public int CustomViewID { get; set; }

        public int Condition { get; set; }

        public string ConditionType { get; set; }

        public string ConditionValue { get; set; }
        
        public string ConditionValueTo { get; set; }

        public string FormattingValue { get; set; }

        /// <summary>
        /// OrderIndex may be null, leaving the rule's position unspecified.
        /// </summary>
        public int? OrderIndex { get; set; }

        public string ForColor { get; set; }
    }
}
