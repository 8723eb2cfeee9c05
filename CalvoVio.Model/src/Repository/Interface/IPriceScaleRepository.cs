/*
 * Declares lookup, listing, add, update, delete and an existence check for price scale records.
 */
using CalvoVio.Model.DTO;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IPriceScaleRepository
    {
        PriceScaleModel GetPriceScaleByPriceScaleID(int priceScaleID);
        IList<PriceScaleModel> GetAllPriceScales();
        int AddPriceScales(PriceScaleModel priceScaleModel);
        bool UpdatePriceScales(PriceScaleModel priceScaleModel);
        bool DeletePriceScales(int priceScaleID);
        /// <summary>
        /// Checks existence by ID, code and decimal amount together.
        /// </summary>
        bool IspriceScaleExists(int priceScaleID, string pricescaleCode,decimal amount);
    }
}
