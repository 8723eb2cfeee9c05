/*
 * Describes an action attached to a web form field, giving the action name and an optional
 * validation callback, and carries the list of field rules that belong to that action.
 */
using System;
using System.Collections.Generic;

namespace CalvoVio.Model.DTO
{
    public class WebFormFieldRuleActionModel
    {
        public int WebFormFieldRuleActionID { get; set; }
        public int? WebFormFieldID { get; set; }
        public int? ActionID { get; set; }
        public string ValidationCallback { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public int? UpdatedUser { get; set; }
        public int? CreatedUser { get; set; }
        public string ActionName { get; set; }
        public List<WebFormFieldRuleModel> WebFormFieldRuleList { get; set; }
    }
}
