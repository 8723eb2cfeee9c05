/*
 * Declares the contract to read lead import data by a decimal id and to find leads by postal code,
 * email address, lead id and house number.
 */
namespace CalvoVio.Model.Repository.Interface
{
    using CalvoVio.Model.DTO;
    using System.Collections.Generic;


    public interface ILeadImportRepository
    {
        LeadImportModel GetLeadImportData(decimal leadImportId);
        /// <summary>
        /// Arguments are positional: postal code, email, lead id, then house number.
        /// </summary>
        IList<LeadModel> GetLeadByPostalCodeAndEmailAddress(string postalcode, string emaildress, int leadid, string housenumber);
    }
}
