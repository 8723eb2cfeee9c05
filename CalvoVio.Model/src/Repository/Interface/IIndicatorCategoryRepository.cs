/*
 * Declares the data-access contract for IndicatorCategoryModel records: id lookup, full list, add
 * with an int result, update, delete, a name check and an IsDeleted update.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;

    public interface IIndicatorCategoryRepository
    {
        IndicatorCategoryModel GetIndicatorCategoryByIndicatorCategoryID(int indicatorcategoryId);
        IList<IndicatorCategoryModel> GetAllIndicatorCategory();
        int AddIndicatorCategory(IndicatorCategoryModel indicatorcategoryModel);
        bool UpdateIndicatorCategory(IndicatorCategoryModel indicatorcategoryModel);
        bool DeleteIndicatorCategory(int indicatorcategoryId);
        /// <summary>
        /// Takes both the category id and the name, so an id is required even when validating a new
        /// name.
        /// </summary>
        bool IsIndicatorCategoryExists(int indicatorcategoryId, string categoryName);
        /// <summary>
        /// Takes only the id and returns a bool, in contrast to the full-model update above.
        /// </summary>
        bool UpdateIsDeletedIndicatorCategory(int indicatorcategoryId);
    }
}
