/*
 * Pairs a form field with an action ID and a callback name stored as text; both ID links are
 * nullable.
 */
using System.ComponentModel.DataAnnotations;
namespace CalvoVio.DAL.Entity
{
    public class WebFormFieldRuleAction : BaseModel<int?>
    {
        [Key]
        public int WebFormFieldRuleActionID { get; set; }
        public int? WebFormFieldID { get; set; }
        public int? ActionID { get; set; }
        public string ValidationCallback { get; set; }
    }
}
