/*
 * Contract for brands: list all or only active ones, fetch by id, add, update, delete, an
 * UpdateIsDeletedBrand call apart from DeleteBrand, name and external-reference existence checks,
 * and active brands by equipment type.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
   public interface IBrandRepository
    {
        IList<BrandModel> GetAllBrands();
        IList<BrandModel> GetAllActiveBrands();
        BrandModel GetBrandByBrandID(int brandId);
        int AddNewBrand(BrandModel brandModel);
        bool UpdateBrand(BrandModel brandModel);
        bool DeleteBrand(int brandId);
        bool IsBrandExists(int brandId, string brandName);
        bool UpdateIsDeletedBrand(int brandId);
        IList<BrandModel> GetAllActiveBrandsByEquipmentTypeID(int categoryID);
        bool IsExternalReferenceExists(string externalReference);
    }
}
