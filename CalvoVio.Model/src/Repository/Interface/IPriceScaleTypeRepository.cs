/*
 * Declares access to price scale types: lookup by ID, a full list, add, update, delete and an
 * existence check. Two further methods list types by equipment ID.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IPriceScaleTypeRepository
    {
        PriceScaleTypeModel GetPriceScaleTypeByPriceScaleTypeID(int priceScaleTypeID);
        IList<PriceScaleTypeModel> GetALLPriceScaleType();
        int AddPriceScaleType(PriceScaleTypeModel priceScaleTypeModel);
        bool UpdatePriceScaleType(PriceScaleTypeModel priceScaleTypeModel);
        /// <summary>
        /// Existence is judged from an ID, a name and a code passed together.
        /// </summary>
        bool IsPriceScaleTypeExists(int priceScaleTypeID, string priceScaleTypeName, string priceScaleTypeCode);
        bool DeletePriceScaleType(int priceScaleTypeID);
        /// <summary>
        /// This method and the next both take one equipment ID and return a list of the same model
        /// type.
        /// </summary>
        IList<PriceScaleTypeModel> GetPriceScaleTypeListByEquipMentId(int eqipmentId);
        IList<PriceScaleTypeModel> GetPriceScaleTypeByEquipmentId(int id);
    }
}
