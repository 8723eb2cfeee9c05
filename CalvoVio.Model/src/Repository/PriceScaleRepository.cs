/*
 * Reads and writes price scale rows through the database context and base repository helpers,
 * converting between PriceScale entities and PriceScaleModel objects. The full list is cached
 * under the key "GetAllPriceScales" in the cacheProvider field. The add, update and delete methods
 * remove that key after a successful write, so the next GetAllPriceScales call reloads from the
 * database. Most methods log failures through ErrorLogHandling and rethrow them. Add and update
 * instead log entity validation failures and return 0 or false.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
namespace CalvoVio.Model.Repository
{
    public class PriceScaleRepository : BaseRepository<PriceScale, CalvoVioDBContext>, IPriceScaleRepository
    {
        /// <summary>
        /// Holds the cached price scale list for GetAllPriceScales; the write methods below clear
        /// the same key through this field.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        /// <summary>
        /// Get the price scale by price scale ID
        /// </summary>
        /// <param name="priceScaleID"></param>
        /// <returns></returns>
        public PriceScaleModel GetPriceScaleByPriceScaleID(int priceScaleID)
        {
            PriceScaleModel _PriceScals;
            try
            {
                // Filters to the row with the given ID and projects it to the model;
                // FirstOrDefault yields null when no row matches. PriceScaleTypeName is not filled
                // here, unlike in GetAllPriceScales.
                _PriceScals = (from priceScale in dataContext.PriceScales.Where(priceScale => priceScale.PriceScaleID == priceScaleID)
                               select new PriceScaleModel
                               {
                                   IsActive = priceScale.IsActive,
                                   Amount = priceScale.Amount,
                                   CreatedAt = priceScale.CreatedAt,
                                   CreatedUser = priceScale.CreatedUser,
                                   PriceScaleCode = priceScale.PriceScaleCode,
                                   PriceScaleID = priceScale.PriceScaleID,
                                   PriceScaleTypeID = priceScale.PriceScaleTypeID,
                                   RecurrentPrice = priceScale.RecurrentPrice,
                                   UpdatedUser = priceScale.UpdatedUser,
                                   UpdatedAt = priceScale.UpdatedAt
                               }).FirstOrDefault();
            }
            catch (Exception generatedExceptionName)
            {
               
                // Logs the failure with the method path, stack trace and message, then rethrows so
                // callers still see the exception.
                ErrorLogHandling _ErrorLogHandling = new ErrorLogHandling();
                _ErrorLogHandling.SaveError("", "System", "PriceScaleRepository/GetPriceScaleByPriceScaleID", generatedExceptionName.StackTrace.ToString(), generatedExceptionName.Message.ToString(), "Error generating at Get Price Scale By PriceScale ID");
                throw generatedExceptionName;
            }
            return _PriceScals;
        }


        /// <summary>
        /// Get the all Price scales
        /// </summary>
        /// <returns></returns>
        public IList<PriceScaleModel> GetAllPriceScales()
        {
            try
            {
                List<PriceScaleModel> _PriceScaleModelList = new List<PriceScaleModel>();
                string key= "";
                key = "GetAllPriceScales";
                // The global disable flag and the per-key setting only decide whether a freshly
                // loaded list is stored; a value already in the cache is returned whatever they
                // say.
                bool boolIsDisableCache = CommanMethods.IsDisableCache();
                string disableCacheKeyList = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // Returns the cached list when one is present and skips the database query; the
                // cast requires that only a List<PriceScaleModel> is stored under this key.
                if (cacheProvider.IsSet(key))
                {
                    _PriceScaleModelList = (List<PriceScaleModel>)cacheProvider.Get(key);
                    return _PriceScaleModelList;
                }
                 // Looks up each row's type name with a correlated subquery, which leaves it null
                 // when no type matches, and sorts the list by that name; rows with the same type
                 // name have no defined order among themselves.
                 _PriceScaleModelList = (from priceScale in dataContext.PriceScales
                               select new PriceScaleModel
                               {
                                   IsActive = priceScale.IsActive,
                                   Amount = priceScale.Amount,
                                   PriceScaleCode = priceScale.PriceScaleCode,
                                   PriceScaleID = priceScale.PriceScaleID,
                                   PriceScaleTypeID = priceScale.PriceScaleTypeID,
                                   PriceScaleTypeName = dataContext.PriceScaleTypes.Where(pst => pst.PriceScaleTypeID == priceScale.PriceScaleTypeID).Select(pst => pst.PriceScaleTypeName).FirstOrDefault(),

                                   RecurrentPrice = priceScale.RecurrentPrice,
                                   CreatedAt = priceScale.CreatedAt,
                                   CreatedUser = priceScale.CreatedUser,
                                   UpdatedUser = priceScale.UpdatedUser,
                                   UpdatedAt = priceScale.UpdatedAt,

                               }).OrderBy(p => p.PriceScaleTypeName).ToList();
                // Caches only when caching is not disabled globally and the key does not appear in
                // the DisableCacheByKey setting. The check is a case-insensitive substring test,
                // so a setting such as "getallpricescales,OtherKey" also turns caching off for
                // this key.
                if (!boolIsDisableCache && disableCacheKeyList.ToLower().Contains(key.ToLower()) == false)
                {
                    // Stores the freshly built list so later calls return it from the cache until
                    // a write removes the key.
                    cacheProvider.Set(key, _PriceScaleModelList, 1440);
                }
                return _PriceScaleModelList;
            }
            catch (Exception generatedExceptionName)
            {
                ErrorLogHandling _ErrorLogHandling = new ErrorLogHandling();
                _ErrorLogHandling.SaveError("", "System", "PriceScaleRepository/GetAllPriceScales", generatedExceptionName.StackTrace.ToString(), generatedExceptionName.Message.ToString(), "Error generating at Get All Price Scales");
                throw generatedExceptionName;

            }
        }

        /// <summary>
        /// Add Price scales
        /// </summary>
        /// <param name="priceScaleModel"></param>
        /// <returns></returns>
        public int AddPriceScales(PriceScaleModel priceScaleModel)
        {
            try
            {
                // Copies the model onto a new entity; CreatedAt is always stamped with the current
                // local time, while UpdatedAt and both user fields come from the caller.
                PriceScale _priceScalesObj = new PriceScale();
                _priceScalesObj.IsActive = priceScaleModel.IsActive;
                _priceScalesObj.Amount = priceScaleModel.Amount;
                _priceScalesObj.PriceScaleCode = priceScaleModel.PriceScaleCode;
                _priceScalesObj.PriceScaleID = priceScaleModel.PriceScaleID;
                _priceScalesObj.PriceScaleTypeID = priceScaleModel.PriceScaleTypeID;
                _priceScalesObj.RecurrentPrice = priceScaleModel.RecurrentPrice;
                _priceScalesObj.CreatedAt = DateTime.Now;
                _priceScalesObj.CreatedUser = priceScaleModel.CreatedUser;
                _priceScalesObj.UpdatedUser = priceScaleModel.UpdatedUser;
                _priceScalesObj.UpdatedAt = priceScaleModel.UpdatedAt;
                this.AddNew(_priceScalesObj);
                // Drops the cached list so the new row shows up on the next GetAllPriceScales
                // call.
                cacheProvider.Remove("GetAllPriceScales");
                // Returns the ID the entity holds after AddNew; a 0 result from this method
                // instead signals the validation failure handled below.
                return _priceScalesObj.PriceScaleID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string validationError = string.Empty;
                // Builds a readable message from the validation errors: a header naming the entity
                // type and its state, followed by one line per failing property with its error
                // text.
                foreach (var eve in ex.EntityValidationErrors)
                {
                    validationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        validationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _ErrorLogHandling = new ErrorLogHandling();
                _ErrorLogHandling.SaveError("", "System", "PriceScaleRepository/AddPriceScales", ex.StackTrace.ToString(), ex.Message.ToString(), validationError);
                // A validation failure is logged and reported as 0 rather than thrown; any other
                // exception goes through the next catch and is rethrown without being logged.
                return 0;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Update Price scales
        /// </summary>
        /// <param name="priceScaleModel"></param>
        /// <returns></returns>
        public bool UpdatePriceScales(PriceScaleModel priceScaleModel)
        {
            try
            {
                // Loads the entity by ID and overwrites every field from the model, including
                // CreatedAt and CreatedUser, so callers must pass the original creation values to
                // keep them.
                PriceScale _priceScalesObj = dataContext.PriceScales.FirstOrDefault(priceScaleObj => priceScaleObj.PriceScaleID == priceScaleModel.PriceScaleID);
                _priceScalesObj.IsActive = priceScaleModel.IsActive;
                _priceScalesObj.Amount = priceScaleModel.Amount;
                _priceScalesObj.CreatedAt = priceScaleModel.CreatedAt;
                _priceScalesObj.CreatedUser = priceScaleModel.CreatedUser;
                _priceScalesObj.PriceScaleCode = priceScaleModel.PriceScaleCode;
                _priceScalesObj.PriceScaleID = priceScaleModel.PriceScaleID;
                _priceScalesObj.PriceScaleTypeID = priceScaleModel.PriceScaleTypeID;
                _priceScalesObj.RecurrentPrice = priceScaleModel.RecurrentPrice;
                _priceScalesObj.UpdatedUser = priceScaleModel.UpdatedUser;
                // UpdatedAt is always set to the current local time, and the model's own UpdatedAt
                // is ignored.
                _priceScalesObj.UpdatedAt = DateTime.Now;
                this.Update(_priceScalesObj);
                // Clears the cached list only after Update returns, so an update that throws
                // leaves the cached list in place.
                cacheProvider.Remove("GetAllPriceScales");
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException ex)
            {
                string validationError = string.Empty;

                foreach (var eve in ex.EntityValidationErrors)
                {
                    validationError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        validationError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling _ErrorLogHandling = new ErrorLogHandling();
                _ErrorLogHandling.SaveError("", "System", "PriceScaleRepository/UpdatePriceScales", ex.StackTrace.ToString(), ex.Message.ToString(), validationError);
                // As in AddPriceScales, a validation failure is logged and reported as false
                // instead of thrown.
                return false;
            }
            catch (Exception e)
            {
                throw e;
            }
            return true;
        }

        /// <summary>
        /// Delete Price scales
        /// </summary>
        /// <param name="priceScaleID"></param>
        /// <returns></returns>
        public bool DeletePriceScales(int priceScaleID)
        {
            try
            {
                // Finds the row by ID; when none exists, the method returns false without calling
                // Delete or touching the cache.
                var objPriceScale = GetBy(ps => ps.PriceScaleID == priceScaleID);
                if (objPriceScale != null)
                {
                    Delete(objPriceScale);
                    cacheProvider.Remove("GetAllPriceScales");
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception generatedExceptionName)
            {
                ErrorLogHandling _ErrorLogHandling = new ErrorLogHandling();
                _ErrorLogHandling.SaveError("", "System", "PriceScaleRepository/DeletePriceScales", generatedExceptionName.StackTrace.ToString(), generatedExceptionName.Message.ToString(), "Error generating at Delete PriceScales ");
                throw generatedExceptionName;

            }
        }


        /// <summary>
        /// Reports whether another row, one with a different ID, already has the same code and
        /// amount. For example, with a stored row of ID 5, code "A" and amount 10, a call with (5,
        /// "A", 10) returns false because the row itself is excluded, while (7, "A", 10) returns
        /// true.
        /// </summary>
        public bool IspriceScaleExists(int priceScaleID, string pricescaleCode, decimal amount)
        {
            try
            {
                bool exist = GetifAny(pc => pc.PriceScaleID != priceScaleID && pc.PriceScaleCode == pricescaleCode && pc.Amount == amount);
                return exist;

            }
            catch (Exception generatedExceptionName)
            {
                // Logs the lookup failure under this method's path and rethrows, so a database
                // error never reads as "does not exist".
                ErrorLogHandling _ErrorLogHandling = new ErrorLogHandling();
                _ErrorLogHandling.SaveError("", "System", "PriceScaleRepository/IspriceScaleExists", generatedExceptionName.StackTrace.ToString(), generatedExceptionName.Message.ToString(), "Error generating at Is price scale Exists Or Not.");
                throw generatedExceptionName;

            }
        }

    }
}
