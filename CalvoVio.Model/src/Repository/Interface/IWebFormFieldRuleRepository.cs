/*
 * Declares the contract for web form field rules: a list by rule action id, lookup by rule id,
 * add, update, delete and an existence check.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IWebFormFieldRuleRepository
    {
        IList<WebFormFieldRuleModel> GetWebFormFieldRuleByWebFormFieldRuleActionID(int webFormFieldRuleActionID);
        WebFormFieldRuleModel GetWebFormFieldRuleByWebFormFieldRuleID(int webFormFieldRuleID);
        int AddNewWebFormFieldRule(WebFormFieldRuleModel webFormFieldRuleModel);
        bool UpdateWebFormFieldRule(WebFormFieldRuleModel webFormFieldRuleModel);
        bool DeleteWebFormFieldRule(int webFormFieldRuleActionID);
        /// <summary>
        /// The check takes five ids: rule action, field, validation type, rule and field type.
        /// </summary>
        bool IsWebFormFieldRuleExists(int webFormFieldRuleActionID, int webFormFieldID, int validationTypeID, int webFormFieldRuleID, int webFormFieldTypeID);
    }
}
