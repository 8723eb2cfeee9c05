/*
 * Declares the contract for VAT rates: two parameterless list reads, lookup, add, update, two
 * id-only deletes, and name and external reference checks.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository.Interface
{
    public interface IVATRateRepository
    {
        IList<VATRateModel> GetAllVATRate();
        VATRateModel GetVATRateByVATRateID(int vatrateId);
        int AddNewVATRate(VATRateModel vatrateModel);
        bool UpdateVATRate(VATRateModel vatrateModel);
        bool DeleteVATRate(int vatrateId);
        bool IsVATRateExists(int vatrateId,string vatrateName);
        /// <summary>
        /// Takes only the id, the same argument that DeleteVATRate takes.
        /// </summary>
        bool UpdateIsDeletedVATRate(int vatrateId);

        /// <summary>
        /// A second parameterless list read beside GetAllVATRate.
        /// </summary>
        IList<VATRateModel> GetAllVATRateList();
        bool IsExternalReferenceExists(string externalReference);
    }
}
