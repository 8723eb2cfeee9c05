/*
 * Declares the contract for web form field rule actions: list by field id, lookup by action id,
 * add, update, delete and an existence check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormFieldRuleActionRepository
    {
        IList<WebFormFieldRuleActionModel> GetWebFormFieldRuleActionByWebFormFieldID(int webFormFieldID);
        WebFormFieldRuleActionModel GetWebFormFieldRuleActionByWebFormFieldRuleActionID(int WebFormFieldRuleActionID);
        int AddNewWebFormFieldRuleAction(WebFormFieldRuleActionModel webFormFieldRuleActionModel);
        bool UpdateWebFormFieldRuleAction(WebFormFieldRuleActionModel webFormFieldRuleActionModel);
        bool DeleteWebFormFieldRuleAction(int webFormFieldRuleActionID);
        /// <summary>
        /// Takes the rule action's own id plus the field id and action id.
        /// </summary>
        bool IsWebFormFieldRuleActionExists(int webFormFieldRuleActionID, int webFormFieldID, int actionID);
    }
}
