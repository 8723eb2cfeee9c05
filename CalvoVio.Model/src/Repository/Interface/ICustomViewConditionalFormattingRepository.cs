/*
 * Contract for a custom view's conditional formatting rules: list a view's rules as a concrete
 * List, fetch, update or delete one rule by its id, and add one with no result returned.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
    public interface ICustomViewConditionalFormattingRepository
    {
        List<CustomViewConditionalFormattingModel> GetCustomViewConditionalFormattingByCustomViewID(int customviewId);
        CustomViewConditionalFormattingModel GetCustomViewConditionalFormattingByFormattingID(int formattingID);
        void AddNewCustomViewConditionalFormatting(CustomViewConditionalFormattingModel customViewConditionalFormattingModel);
        bool UpdateCustomViewConditionalFormatting(CustomViewConditionalFormattingModel customViewConditionalFormattingModel);
        bool DeleteCustomViewConditionalFormatting(int conditionalFormattingID);
    }
}
