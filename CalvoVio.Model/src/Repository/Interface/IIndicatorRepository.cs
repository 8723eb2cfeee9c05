/*
 * Declares the data-access contract for IndicatorModel records: id lookup, full list, add, update,
 * delete, a name check, an IsDeleted update and a category-ordered list.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;

    public interface IIndicatorRepository
    {
        IndicatorModel GetIndicatorByIndicatorID(int indicatorId);
        IList<IndicatorModel> GetAllIndicator();
        int AddIndicator(IndicatorModel indicatorModel);
        bool UpdateIndicator(IndicatorModel indicatorModel);
        bool DeleteIndicator(int indicatorId);
        bool IsIndicatorNameExists(int indicatorId, string indicatorName);
        bool UpdateIsDeletedIndicator(int indicatorId);
        /// <summary>
        /// Takes no category argument, so it cannot narrow the result to one category; it returns
        /// the same IndicatorModel shape as GetAllIndicator.
        /// </summary>
        IList<IndicatorModel> GetAllIndicatorByCategory();
    }
}
