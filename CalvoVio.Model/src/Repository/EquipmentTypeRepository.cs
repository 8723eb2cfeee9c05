/*
 * Reads and writes equipment type records through the base repository and the EF data context,
 * mapping entities to EquipmentTypeModel objects. The full list is kept in a cache entry under the
 * key "GetALLEquipmentType"; every successful add, update or delete removes that entry, so the
 * next GetALLEquipmentType call rebuilds it from the database. Failures are logged through
 * ErrorLogHandling and rethrown. The exception is entity validation errors during add or update,
 * which are logged and reported as a 0 or false result.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Linq.Expressions;

namespace CalvoVio.Model.Repository
{
    public class EquipmentTypeRepository : BaseRepository<EquipmentType, CalvoVioDBContext>, IEquipmentTypeRepository
    {
        /// <summary>
        /// Holds the cache entry for the full list; the write methods below remove the same key
        /// through this instance.
        /// </summary>
        CacheProvider cacheProvider = new CacheProvider();
        public EquipmentTypeModel GetEquipmentTypeByEquipmentTypeID(int equipmentTypeID)
        {
            EquipmentTypeModel equipmenttypeMsgObj;
            try
            {
                // FirstOrDefault makes the result null when no row has this ID, so callers must
                // handle a null model.
                equipmenttypeMsgObj = (from equipmentType in dataContext.EquipmentTypes
                                       where equipmentType.EquipmentTypeID == equipmentTypeID
                                       select new EquipmentTypeModel
                                       {
                                           EquipmentTypeID = equipmentType.EquipmentTypeID,
                                           EquipmentTypeName = equipmentType.EquipmentTypeName,
                                           EquipmentTypeDescription = equipmentType.EquipmentTypeDescription,
                                           IsActive = equipmentType.IsActive,
                                           UpdatedUser = equipmentType.UpdatedUser,
                                           CreatedUser = equipmentType.CreatedUser,
                                           CreatedAt = equipmentType.CreatedAt,
                                           UpdatedAt = equipmentType.UpdatedAt,
                                           ExternalReference = equipmentType.ExternalReference
                                       }).FirstOrDefault();

                return equipmenttypeMsgObj;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "EquipmentTypeRepository/GetEquipmentTypeByEquipmentTypeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Equipment TypeBy Equipment Type ID.");
                throw ex;
            }
        }

        /// <summary>
        /// Get All the EquipmentType from the database
        /// </summary>
        /// <returns></returns>
        public IList<EquipmentTypeModel> GetALLEquipmentType()
        {
            try
            {
                List<EquipmentTypeModel> equipmentTypeModelList = new List<EquipmentTypeModel>();
                // The key is both the cache entry name and the token looked up in the
                // DisableCacheByKey setting, and must match the literal passed to Remove in the
                // write methods.
                string key = "";
                key = "GetALLEquipmentType";
                bool disableCache = CommanMethods.IsDisableCache();
                var disableCachekey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // The disable flags are checked only before storing, so an entry that is already
                // cached is still returned here even when caching is disabled.
                if (cacheProvider.IsSet(key))
                {
                    equipmentTypeModelList = (List<EquipmentTypeModel>)cacheProvider.Get(key);
                }
                else
                {
                    // Only builds the query; nothing is read from the database until ToList runs
                    // the ordered query below.
                    var equipmentTypeModella = (from equipmentType in dataContext.EquipmentTypes
                                         select new EquipmentTypeModel
                                         {
                                             EquipmentTypeID = equipmentType.EquipmentTypeID,
                                             EquipmentTypeName = equipmentType.EquipmentTypeName,
                                             EquipmentTypeDescription = equipmentType.EquipmentTypeDescription,
                                             IsActive = equipmentType.IsActive,
                                             UpdatedUser = equipmentType.UpdatedUser,
                                             CreatedUser = equipmentType.CreatedUser,
                                             CreatedAt = equipmentType.CreatedAt,
                                             UpdatedAt = equipmentType.UpdatedAt,
                                             ExternalReference = equipmentType.ExternalReference
                                         });
                    // Sorts by name before caching, so cached and fresh results share one order,
                    // e.g. "Drill", "Pump", "Saw".
                    equipmentTypeModelList = equipmentTypeModella.OrderBy(et => et.EquipmentTypeName).ToList();
                    // Stores the list only when caching is not disabled globally and the
                    // DisableCacheByKey setting does not contain the key. The check is a
                    // case-insensitive substring match, so a setting of
                    // "getallequipmenttype,Other" also skips caching.
                    if (!disableCache && !disableCachekey.ToLower().Contains(key.ToLower()))
                    {
                        cacheProvider.Set(key, equipmentTypeModelList, 1440);
                    }
                }
                return equipmentTypeModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "QuestionaryCategoryRepository/GetALLEquipmentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get ALL Equipment Type.");
                throw ex;
            }
        }


        /// <summary>
        /// Add the EquipmentType
        /// </summary>
        /// <param name="equipmentTypeModel"></param>
        /// <returns></returns>
        public int AddEquipmentType(EquipmentTypeModel equipmentTypeModel)
        {
            try
            {
                // Builds a new entity from the model. The model's EquipmentTypeID and UpdatedAt
                // are ignored, and CreatedAt takes the local server time.
                EquipmentType equipmentType = new EquipmentType();
                equipmentType.EquipmentTypeName = equipmentTypeModel.EquipmentTypeName;
                equipmentType.EquipmentTypeDescription = equipmentTypeModel.EquipmentTypeDescription;
                equipmentType.IsActive = equipmentTypeModel.IsActive;
                equipmentType.UpdatedUser = equipmentTypeModel.UpdatedUser;
                equipmentType.CreatedUser = equipmentTypeModel.CreatedUser;
                equipmentType.CreatedAt = DateTime.Now;
                equipmentType.ExternalReference = equipmentTypeModel.ExternalReference;
                // The returned ID is read from the entity after AddNew, so it relies on AddNew
                // having stored the row and filled the key.
                AddNew(equipmentType);
                // Removes the cached list only after the insert has succeeded; if AddNew throws,
                // the existing entry is left alone.
                cacheProvider.Remove("GetALLEquipmentType");
                return equipmentType.EquipmentTypeID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Builds the log text from the entity type name, its tracking state and one
                    // line per failing property and message.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "EquipmentTypeRepository/AddEquipmentType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update the Equipment Type
        /// </summary>
        /// <param name="equipmentTypeModel"></param>
        /// <returns></returns>
        public bool UpdateEquipmentType(EquipmentTypeModel equipmentTypeModel)
        {
            try
            {
                // Loads the tracked entity by the model's ID. Then every editable field is
                // overwritten from the model, including CreatedUser, while CreatedAt keeps its
                // stored value.
                var data = (from EquipmentTypeObj in dataContext.EquipmentTypes where EquipmentTypeObj.EquipmentTypeID == equipmentTypeModel.EquipmentTypeID select EquipmentTypeObj).FirstOrDefault();
                data.EquipmentTypeName = equipmentTypeModel.EquipmentTypeName;
                data.EquipmentTypeDescription = equipmentTypeModel.EquipmentTypeDescription;
                data.IsActive = equipmentTypeModel.IsActive;
                data.UpdatedUser = equipmentTypeModel.UpdatedUser;
                data.CreatedUser = equipmentTypeModel.CreatedUser;
                data.UpdatedAt = DateTime.Now;
                data.ExternalReference = equipmentTypeModel.ExternalReference;

                Update(data);
                // The cached list is dropped after a successful update so renamed or deactivated
                // types appear on the next list read.
                cacheProvider.Remove("GetALLEquipmentType");
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string fullErrorMessage = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        fullErrorMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "EquipmentTypeRepository/UpdateEquipmentType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), fullErrorMessage);
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Reports whether a different record already uses this name. Excluding the given ID lets
        /// an edited record keep its own name: with ID 5 named "Pump", (5, "Pump") gives false,
        /// while (7, "Pump") gives true. The comparison is an equality test translated to the
        /// database query.
        /// </summary>
        public bool IsEquipmentTypeExists(int equipmentTypeID, string equipmentTypeName)
        {
            try
            {
                return GetifAny(c => c.EquipmentTypeID != equipmentTypeID && c.EquipmentTypeName == equipmentTypeName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "EquipmentTypeRepository/IsEquipmentTypeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Equipment Type Exists Or Not.");
                throw ex;
            }
        }

        public bool DeleteEquipmentType(int equipmentTypeID)
        {
            try
            {
                // A missing ID is not an error. Nothing is deleted, the cache is left as it is,
                // and true is still returned.
                var equipmentTypeObj = GetBy(qc => qc.EquipmentTypeID == equipmentTypeID);
                if (equipmentTypeObj != null)
                {
                    Delete(equipmentTypeObj);
                    cacheProvider.Remove("GetALLEquipmentType");
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "EquipmentTypeRepository/DeleteEquipmentType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Equipment Type.");
                throw ex;
            }

        }

        /// <summary>
        /// Returns true when at least one equipment type has exactly this external reference. It
        /// checks every record, with no ID exclusion, so an update that keeps the same reference
        /// also finds its own record.
        /// </summary>
        public bool IsExternalReferenceExists(string externalReference)
        {
            try
            {
                // All matching rows are loaded into memory and then counted, so the result is true
                // for a count of one or more.
                List<EquipmentType> equipmentTypeDTOList = dataContext.EquipmentTypes.Where(u => u.ExternalReference == externalReference).ToList();
                if (equipmentTypeDTOList.Count() > 0)
                { return true; }
                else { return false; }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errLog = new ErrorLogHandling();
                errLog.SaveError("", "System", "EquipmentTypeRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }
    }
}
