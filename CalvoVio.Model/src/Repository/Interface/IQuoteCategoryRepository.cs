/*
 * Declares quote categories with lookup, full and active-only listing, add, update, delete and a
 * name check. It also reads item groups.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
   public interface IQuoteCategoryRepository
    {
       QuoteCategoryModel GetQuoteCategoryByQuoteCategoryID(int quotecategoryId); 
       IList<QuoteCategoryModel> GetAllQuoteCategory();
       int AddQuoteCategory(QuoteCategoryModel quotecategoryModel);
       bool UpdateQuoteCategory(QuoteCategoryModel quotecategoryModel);
       bool DeleteQuoteCategory(int quotecategoryId);
       bool IsQuoteCategoryExists(int quotecategoryId, string categoryName);
       IList<QuoteCategoryModel> GetAllActiveQuoteCategory();
       /// <summary>
       /// Takes an addition-or-deduction type as a string and a quote category ID, returning
       /// ItemGroupModel items.
       /// </summary>
       IList<ItemGroupModel>GetAllItemGroupByItemGroupID(string addtionAndDeductionType, int quoteCategoryId);
    }
}
