/*
 * Pairs a web form rule action ID with its name.
 */
namespace CalvoVio.Model.DTO
{
    public class WebFormRuleActionTypeModel
    {
        public int WebFormRuleActionID { get; set; }
        public string WebFormRuleActionName { get; set; }
    }
}
