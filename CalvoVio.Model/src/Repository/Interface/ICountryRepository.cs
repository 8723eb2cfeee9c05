/*
 * Contract for countries: list all, fetch by id, add, update, delete, and check whether a country
 * name exists alongside a given id.
 */
using System.Collections.Generic;
using CalvoVio.Model.DTO;
namespace CalvoVio.Model.Repository.Interface
{
   public interface ICountryRepository
    {
        IList<CountryModel> GetAllCountry();
        CountryModel GetCountryByCountryID(int countryId);
        int AddNewCountry(CountryModel countryModel);
        bool UpdateCountry(CountryModel countryModel);
        bool DeleteCountry(int countryId);
        bool IsCountryExists(int countryId, string countryName);
    }
}
