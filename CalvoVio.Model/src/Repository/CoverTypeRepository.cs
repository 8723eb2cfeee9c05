/*
 * Loads every cover type as a CoverTypeModel holding only its ID and name, sorted by name, and
 * caches that list under the key GetAllCoverType. A cache hit returns the stored list without
 * touching the database. On a miss the list is queried, then stored unless caching is disabled
 * globally or by the DisableCacheByKey app setting. Failures are logged through ErrorLogHandling
 * and rethrown.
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
    /// File Name - CoverTypeRepository.cs
    /// Created date- 18 May 2016
    /// Modified date - 18 May 2016
    /// Purpose - Managing the database for Cover Type 
    /// </summary>
    /// <returns>Result</returns>
    public class CoverTypeRepository : BaseRepository<CoverType, CalvoVioDBContext>, ICoverTypeRepository
    {
        #region  [Initilization]
        /// <summary>
        /// No method in this class removes the GetAllCoverType entry.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        #endregion
        #region [Method]

        #region  [Get]
        /// <summary>
        /// This Function is use to get All CoverTypes
        /// </summary>
        /// <param></param>
        /// <returns>List of CoverType</returns>
        public IList<CoverTypeModel> GetAllCoverType()
        {
            List<CoverTypeModel> coverTypeData = new List<CoverTypeModel>();
            try
            {
                coverTypeData = new List<CoverTypeModel>();
                string key = "";
                key = "GetAllCoverType";
                bool isDisableCache = CommanMethods.IsDisableCache();
                string disableCacheKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");

                if (cacheProvider.IsSet(key))
                {
                    coverTypeData = (List<CoverTypeModel>)cacheProvider.Get(key);
                    return coverTypeData;
                }
                else
                {
                    #region sql
                    // There is no Where clause, so every row in CoverTypes is projected and
                    // ordered.
                    coverTypeData = dataContext.CoverTypes
                    .Select(
                    (covertype) =>
                    new CoverTypeModel
                    {
                        CoverTypeID = covertype.CoverTypeID,
                        CoverTypeName = covertype.CoverTypeName,
                    }).OrderBy(ct => ct.CoverTypeName).ToList();
                    #endregion

                    // This is the same case-insensitive substring test as for countries: a
                    // DisableCacheByKey value containing "getallcovertype" in any casing keeps
                    // this list out of the cache.
                    if (isDisableCache == false && !disableCacheKey.ToLower().Contains(key.ToLower()))
                    {
                        cacheProvider.Set(key, coverTypeData, 1440);
                    }
                }
            }
            catch (Exception ErrMsg)
            {
                ErrorLogHandling objErr2 = new ErrorLogHandling();
                objErr2.SaveError("", "System", "CoverTypeRepository/GetAllCoverType", ErrMsg.StackTrace.ToString(), ErrMsg.Message.ToString(), "Error generating at Get All Cover Type");
                throw ErrMsg;
            }
            return coverTypeData;
        }


        #endregion
        #endregion
    }
}
