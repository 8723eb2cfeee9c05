/*
 * Reads and writes country rows through the base repository and the database context, and caches a
 * name-sorted list of all countries under the key GetAllCountry. GetAllCountry fills that cache on
 * a miss unless caching is turned off, and every write method removes the key so the next list
 * read goes back to the database. Deletion is soft: rows are flagged deleted and inactive rather
 * than removed, and updating a row clears the deleted flag again. Each method logs failures
 * through ErrorLogHandling and rethrows them, except UpdateCountry, which returns false on entity
 * validation errors.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.DAL;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Web;
using System.Data.Entity.Validation;

#endregion

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// File Name - CountryRepository.cs
    /// Created date- 18 May 2016
    /// Modified date - 18 May 2016
    /// Purpose - Managing the database for Country 
    /// </summary>
    /// <returns>Result</returns>
    public class CountryRepository : BaseRepository<Country, CalvoVioDBContext>, ICountryRepository
    {

        #region  [Initilization]
        /// <summary>
        /// Each repository instance creates its own CacheProvider, and every method below that
        /// touches the GetAllCountry entry goes through this field.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        #endregion
        #region [Method]

        #region  [Get]
        /// <summary>
        /// This Function is use to get All Countries
        /// </summary>
        /// <param></param>
        /// <returns>List of Country</returns>
        public IList<CountryModel> GetAllCountry()
        {
            List<CountryModel> countryData = new List<CountryModel>();
            try
            {
                countryData = new List<CountryModel>();
                string key = "";
                key = "GetAllCountry";
                // Caching of the result is skipped when the global switch is on, or when the
                // DisableCacheByKey app setting names this key.
                bool isDisableCache = CommanMethods.IsDisableCache();
                string disableCacheKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                // On a cache hit the stored list is returned as it is, with no database query.
                if (cacheProvider.IsSet(key))
                {
                    countryData = (List<CountryModel>)cacheProvider.Get(key);
                    return countryData;
                }
                else
                {
                    #region sql
                    // SqlQuery runs the raw SQL text GetAllCountries and yields Country entities,
                    // so the mapping to CountryModel and the sort by CountryName below run in
                    // memory on whatever rows that query returns.
                    countryData = dataContext.Countries.SqlQuery("GetAllCountries")
                       .Select(country => new CountryModel
                       {
                           CountryID = country.CountryID,
                           CountryName = country.CountryName,
                           InputMask = country.InputMask,
                           IsActive = country.IsActive,
                           IsDeleted = country.IsDeleted,
                           CreatedAt = country.CreatedAt,
                           UpdatedAt = country.UpdatedAt,
                           UpdatedUser = country.UpdatedUser,
                           CreatedUser = country.CreatedUser,
                           CountryCode = country.CountryCode,
                       }).OrderBy(c => c.CountryName).ToList();
                    #endregion

                    // The key check is a case-insensitive substring test. For example, a setting
                    // of "GetAllCountry,GetAllCoverType" lowers to text containing
                    // "getallcountry", so this list is never stored even when the global switch
                    // allows caching.
                    if (isDisableCache == false && !disableCacheKey.ToLower().Contains(key.ToLower()))
                    {
                        cacheProvider.Set(key, countryData, 1440);
                    }
                }
            }
            catch (Exception ErrMsg)
            {
                ErrorLogHandling objErr2 = new ErrorLogHandling();
                // The stack trace, message and a fixed description are logged before the exception
                // is thrown again to the caller.
                objErr2.SaveError("", "System", "CountryRepository/GetAllCountry", ErrMsg.StackTrace.ToString(), ErrMsg.Message.ToString(), "Error generating at Get All Country");
                throw ErrMsg;
            }
            // Reached only after a cache miss, with the freshly queried list.
            return countryData;
        }

        /// <summary>
        /// This Function is use to get Country By id
        /// </summary>
        /// <param>countryId</param>
        /// <returns>Country</returns>
        public CountryModel GetCountryByCountryID(int countryID)
        {
            CountryModel countryData = new CountryModel();
            try
            {
                // FirstOrDefault yields null when no row has this ID. There is no IsDeleted
                // filter, so soft-deleted countries are still returned. IsDeleted is not
                // projected, so it keeps the model's default value.
                countryData = dataContext.Countries.Where(country => country.CountryID == countryID)
                        .Select(country => new CalvoVio.Model.DTO.CountryModel
                        {
                            CountryID = country.CountryID,
                            CountryName = country.CountryName,
                            InputMask = country.InputMask,
                            IsActive = country.IsActive,
                            CreatedUser = country.CreatedUser,
                            UpdatedUser = country.UpdatedUser,
                            CreatedAt = country.CreatedAt,
                            UpdatedAt = country.UpdatedAt,
                            CountryCode = country.CountryCode
                        }).FirstOrDefault();
                cacheProvider.Remove("GetAllCountry");
            }
            catch (Exception ErrMsg)
            {
                ErrorLogHandling objErr2 = new ErrorLogHandling();
                objErr2.SaveError("", "System", "CountryRepository/GetCountryByCountryID", ErrMsg.StackTrace.ToString(), ErrMsg.Message.ToString(), "Error generating at Get Country By CountryID");
                throw ErrMsg;
            }
            return countryData;
        }
        #endregion

        /// <summary>
        /// This Function is used to add new Country
        /// </summary>
        /// <param name="countryModel">Country Data</param>
        /// <returns name="CountryID"> CountryID </returns>
        public int AddNewCountry(CountryModel countryModel)
        {
            try
            {
                Country countryEntity = new Country();
                // The CountryID comes from the caller's model. The value returned at the end is
                // whatever CountryID the entity holds after AddNew.
                countryEntity.CountryID = countryModel.CountryID;
                countryEntity.CountryName = countryModel.CountryName;
                countryEntity.IsActive = countryModel.IsActive;
                countryEntity.CreatedUser = countryModel.CreatedUser;
                countryEntity.UpdatedUser = countryModel.UpdatedUser;
                countryEntity.InputMask = countryModel.InputMask;
                // New rows always start not deleted, with CreatedAt taken from the local clock.
                // UpdatedAt is left unset on insert.
                countryEntity.IsDeleted = false;
                countryEntity.CreatedAt = System.DateTime.Now;
                countryEntity.CountryCode = countryModel.CountryCode;
                this.AddNew(countryEntity);
                // The cached list is evicted after the insert so the new country shows up on the
                // next GetAllCountry call.
                cacheProvider.Remove("GetAllCountry");
                return countryEntity.CountryID;
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    // Builds the log text from each failing entity: a header line with its type
                    // name and entity state, then one "- Property: ..., Error: ..." line per
                    // validation error, joined with Environment.NewLine.
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                                      string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                      validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErr = new ErrorLogHandling();
                // Validation failures on insert are logged with that detailed text and then
                // rethrown, not turned into a return value.
                objErr.SaveError("", "System", "CountryRepository/AddNewCountry", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                throw ex;
            }
            catch (Exception ErrMsg)
            {
                ErrorLogHandling objErr2 = new ErrorLogHandling();
                objErr2.SaveError("", "System", "CountryRepository/AddNewCountry", ErrMsg.StackTrace.ToString(), ErrMsg.Message.ToString(), "Error generating at Add New Country Type");
                throw ErrMsg;
            }
        }

        /// <summary>
        /// This Function is used to update Country Information
        /// </summary>
        /// <param name="countryModel">Country Data</param>
        /// <returns>Parameter Bool result</returns>
        public bool UpdateCountry(CountryModel countryModel)
        {
            try
            {
                // The lookup by ID does not check IsDeleted, so a soft-deleted country can be
                // found and updated.
                Country countryEntity = this.dataContext.Countries.Where(docTypeobj => docTypeobj.CountryID == countryModel.CountryID).FirstOrDefault();
                if (countryEntity != null)
                {
                    countryEntity.CountryID = countryModel.CountryID;
                    countryEntity.CountryName = countryModel.CountryName;
                    countryEntity.IsActive = countryModel.IsActive;
                    // Every column is overwritten from the model, including CreatedUser and
                    // CreatedAt. Callers must send the stored creation values to keep them.
                    countryEntity.CreatedUser = countryModel.CreatedUser;
                    countryEntity.UpdatedUser = countryModel.UpdatedUser;
                    countryEntity.InputMask = countryModel.InputMask;
                    // IsDeleted is forced to false, so updating a deleted country brings it back.
                    // Whether it is active then depends on the IsActive value in the model.
                    countryEntity.IsDeleted = false;
                    countryEntity.CreatedAt = countryModel.CreatedAt;
                    countryEntity.UpdatedAt = System.DateTime.Now;
                    countryEntity.CountryCode = countryModel.CountryCode;
                    this.Update(countryEntity);
                    cacheProvider.Remove("GetAllCountry");
                    return true;
                }
                else
                {
                    // False means no country has the given ID. Nothing is written and the cache is
                    // left as it was.
                    return false;
                }
            }
            catch (DbEntityValidationException ex)
            {
                var errorMessages = string.Empty;
                foreach (var entityValidationErrors in ex.EntityValidationErrors)
                {
                    errorMessages = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                       entityValidationErrors.Entry.Entity.GetType().Name, entityValidationErrors.Entry.State);
                    foreach (var validationError in entityValidationErrors.ValidationErrors)
                    {
                        errorMessages = errorMessages + Environment.NewLine +
                                      string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                      validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling objErr = new ErrorLogHandling();
                objErr.SaveError("", "System", "CountryRepository/UpdateCountry", ex.StackTrace.ToString(), ex.Message.ToString(), errorMessages);
                // Validation errors on update are logged and reported as false, unlike
                // AddNewCountry, which rethrows them.
                return false;
            }
            catch (Exception ErrMsg)
            {
                ErrorLogHandling objErr2 = new ErrorLogHandling();
                objErr2.SaveError("", "System", "CountryRepository/UpdateCountry", ErrMsg.StackTrace.ToString(), ErrMsg.Message.ToString(), "Error generating at Update Country Type");
                throw ErrMsg;
            }
        }
        /// <summary>
        /// This Function is used to Delete Country
        /// </summary>
        /// <param name="countryID">Country ID</param>
        /// <returns>Parameter Bool result</returns>
        public bool DeleteCountry(int countryID)
        {
            try
            {
                // GetBy from the base repository returns the country matching the predicate, or
                // null when none matches.
                Country countryEntity = this.GetBy(wf => wf.CountryID == countryID);
                //If country exists
                if (countryEntity != null)
                {
                    // This is a soft delete: the row stays in the table, flagged deleted and
                    // inactive.
                    countryEntity.IsDeleted = true;
                    countryEntity.IsActive = false;
                    this.Update(countryEntity);

                }
                // The cache is cleared and true is returned whether or not a matching row existed.
                cacheProvider.Remove("GetAllCountry");
                return true;
            }
            catch (Exception ErrMsg)
            {
                ErrorLogHandling objErr2 = new ErrorLogHandling();
                objErr2.SaveError("", "System", "CountryRepository/DeleteCountry", ErrMsg.StackTrace.ToString(), ErrMsg.Message.ToString(), "Error generating at Delete Document Type");
                throw ErrMsg;
            }
        }

        /// <summary>
        /// This Function is used to check whether the Country exists or not 
        /// </summary>
        /// <param name="countryID">Country ID</param>
        /// <param name="countryName">Country Name</param>
        /// <returns name="IsExits">bool result</returns>
        public bool IsCountryExists(int countryID, string countryName)
        {
            try
            {
                // This checks for a different row with the same name. With a stored row (5,
                // "Peru"), IsCountryExists(5, "Peru") is false because the row is the one being
                // edited, while IsCountryExists(7, "Peru") is true. Soft-deleted rows also count
                // as matches.
                return (GetifAny(f => f.CountryID != countryID && f.CountryName == countryName));
            }
            catch (Exception ErrMsg)
            {
                ErrorLogHandling objErr2 = new ErrorLogHandling();
                objErr2.SaveError("", "System", "CountryRepository/IsCountryExists", ErrMsg.StackTrace.ToString(), ErrMsg.Message.ToString(), "Error generating at Is Document Type Exists Or Not");
                throw ErrMsg;
            }
        }

        #endregion
    }
}
