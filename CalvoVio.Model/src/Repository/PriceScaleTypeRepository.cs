/*
 * Reads, creates, updates, deletes and checks price scale type records through an Entity Framework
 * context inherited from BaseRepository, mapping PriceScaleType entities to PriceScaleTypeModel
 * objects. Only the full list is cached, under the key "GetALLPriceScaleType", and the add, update
 * and delete methods remove that key after a successful write so the next full-list call reloads
 * from the database. The two equipment lookups run stored procedures and shape the returned rows
 * in memory. Read, exists and delete failures are logged through ErrorLogHandling and rethrown.
 * Add and update instead log entity validation failures and return 0 or false, and rethrow other
 * exceptions without logging.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Helper;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;

namespace CalvoVio.Model.Repository {
    /// <summary>
    /// PriceScale Type Repository
    /// </summary>
    public class PriceScaleTypeRepository : BaseRepository<PriceScaleType, CalvoVioDBContext>, IPriceScaleTypeRepository {
        /// <summary>
        /// Holds the cache read by GetALLPriceScaleType and cleared by the write methods; it is
        /// created once per repository instance.
        /// </summary>
        private readonly CacheProvider cacheProvider = new CacheProvider();

        #region "Single Record"
        /// <summary>
        /// To Get Price Scale Type Model By PriceScale Type ID
        /// </summary>
        /// <param name="priceScaleTypeID"></param>
        /// <returns></returns>
        public PriceScaleTypeModel GetPriceScaleTypeByPriceScaleTypeID(int priceScaleTypeID) {
            // Stays null when no row has the given ID, because FirstOrDefault yields null for an
            // empty result, so callers must handle a null model.
            PriceScaleTypeModel RetPriceScaleTypeModel = null;
            try {
                // The projection is translated to SQL, so only the mapped columns are read;
                // EquipmentTypeName and PeriodName are not filled here, unlike in the full list.
                RetPriceScaleTypeModel = dataContext.PriceScaleTypes.Where(priceScaleType => priceScaleType.PriceScaleTypeID == priceScaleTypeID)
                                                                    .Select(priceScaleType => new PriceScaleTypeModel {
                                                                        PriceScaleTypeID = priceScaleType.PriceScaleTypeID,
                                                                        PriceScaleTypeName = priceScaleType.PriceScaleTypeName,
                                                                        PriceScaleTypeDescription = priceScaleType.PriceScaleTypeDescription,
                                                                        EquipmentTypeID = priceScaleType.EquipmentTypeID,
                                                                        Duration = priceScaleType.Duration,
                                                                        PriceScaleTypeCode = priceScaleType.PriceScaleTypeCode,
                                                                        IsActive = priceScaleType.IsActive,
                                                                        UpdatedUser = priceScaleType.UpdatedUser,
                                                                        CreatedUser = priceScaleType.CreatedUser,
                                                                        CreatedAt = priceScaleType.CreatedAt,
                                                                        UpdatedAt = priceScaleType.UpdatedAt,
                                                                        PeriodID = priceScaleType.PeriodID
                                                                    }).FirstOrDefault();
            } catch (Exception e) {
                ErrorLogHandling e1 = new ErrorLogHandling();
                // Records the stack trace and message under this method's tag before rethrowing,
                // so the caller still sees the failure.
                e1.SaveError("", "System", "PriceScaleTypeRepository/GetPriceScaleTypeByPriceScaleTypeID", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get Price Scale TypeBy PriceScale TypeID.");
                throw e;
            }
            return RetPriceScaleTypeModel;
        }
        #endregion
        #region "Get All Record"
        /// <summary>
        /// To Get PriceScale Type List 
        /// </summary>
        /// <returns></returns>
        public IList<PriceScaleTypeModel> GetALLPriceScaleType() {
            var getALLPriceScaleType = new List<PriceScaleTypeModel>();
            try {
                string key = "";
                // This key must match the string removed in AddPriceScaleType,
                // UpdatePriceScaleType and DeletePriceScaleType, or writes would leave the cached
                // list unchanged.
                key = "GetALLPriceScaleType";
                var blnDonotCache = CommanMethods.IsDisableCache();
                var DisableCacheByKey = System.Configuration.ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                // On a miss the list is loaded from the database and cached if allowed; on a hit
                // the stored object is cast back to List<PriceScaleTypeModel>, so anything else
                // stored under this key would make that cast throw.
                if (!cacheProvider.IsSet(key)) {
                    getALLPriceScaleType = (from priceScaleType in dataContext.PriceScaleTypes
                                            select new PriceScaleTypeModel {
                                                // The two nested subqueries become correlated
                                                // lookups in the same SQL statement and each yields
                                                // null when nothing matches, so a row with no
                                                // matching period gets a null PeriodName. The int?
                                                // cast puts both sides of the period comparison in
                                                // nullable form, and the ordering by name runs in
                                                // SQL before ToList.
                                                PriceScaleTypeID = priceScaleType.PriceScaleTypeID,
                                                PriceScaleTypeName = priceScaleType.PriceScaleTypeName,
                                                PriceScaleTypeDescription = priceScaleType.PriceScaleTypeDescription,
                                                EquipmentTypeID = priceScaleType.EquipmentTypeID,
                                                Duration = priceScaleType.Duration,
                                                PriceScaleTypeCode = priceScaleType.PriceScaleTypeCode,
                                                EquipmentTypeName = dataContext.EquipmentTypes.Where(eq=>eq.EquipmentTypeID==priceScaleType.EquipmentTypeID).Select(eq=>eq.EquipmentTypeName).FirstOrDefault(),
                                                IsActive = priceScaleType.IsActive,
                                                UpdatedUser = priceScaleType.UpdatedUser,
                                                CreatedUser = priceScaleType.CreatedUser,
                                                CreatedAt = priceScaleType.CreatedAt,
                                                UpdatedAt = priceScaleType.UpdatedAt,
                                                PeriodID = priceScaleType.PeriodID,
                                                PeriodName = dataContext.Periods.Where(p=>((int?)p.PeriodID)==priceScaleType.PeriodID).Select(ps=>ps.PeriodName).FirstOrDefault()
                                            }).OrderBy(pst => pst.PriceScaleTypeName).ToList();

                    // The key test is a lowercase substring match: if DisableCacheByKey is
                    // "GetAllPriceScaleType;OtherKey", it contains "getallpricescaletype", so the
                    // list is returned but not stored and every call queries the database again.
                    // The same holds when the global IsDisableCache switch returns true.
                    if(!blnDonotCache && !DisableCacheByKey.ToLower().Contains(key.ToLower())) {
                        // 60 * 24 = 1440 is passed as the lifetime; its unit is decided by
                        // CacheProvider.Set.
                        cacheProvider.Set(key, getALLPriceScaleType, (60 * 24));
                    }
                }
                else {
                    // Returns the stored list itself, without another database round trip.
                    getALLPriceScaleType = (List<PriceScaleTypeModel>)cacheProvider.Get(key);
                }
            }
            catch (Exception e) {
                ErrorLogHandling e1 = new ErrorLogHandling();
                // Logged under this method's tag, then rethrown so an empty list is never returned
                // in place of an error.
                e1.SaveError("", "System", "PriceScaleTypeRepository/GetALLPriceScaleType", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get ALL PriceScale Type.");
                throw e;
            }
            return getALLPriceScaleType;
        }
        #endregion
        #region "Add"

        /// <summary>
        /// To Add PriceScale Type
        /// </summary>
        /// <param name="priceScaleTypeModel"></param>
        /// <returns></returns>
        public int AddPriceScaleType(PriceScaleTypeModel priceScaleTypeModel) {
            try {
                // A fresh entity is built, and PriceScaleTypeID is not copied from the model, so
                // it stays at its default until AddNew handles the insert.
                PriceScaleType priceScaleTypeObj = new PriceScaleType();
                priceScaleTypeObj.PriceScaleTypeName = priceScaleTypeModel.PriceScaleTypeName;
                priceScaleTypeObj.PriceScaleTypeDescription = priceScaleTypeModel.PriceScaleTypeDescription;
                priceScaleTypeObj.IsActive = priceScaleTypeModel.IsActive;
                priceScaleTypeObj.UpdatedUser = priceScaleTypeModel.UpdatedUser;
                priceScaleTypeObj.CreatedUser = priceScaleTypeModel.CreatedUser;
                priceScaleTypeObj.EquipmentTypeID = priceScaleTypeModel.EquipmentTypeID;
                priceScaleTypeObj.Duration = priceScaleTypeModel.Duration;
                priceScaleTypeObj.PriceScaleTypeCode = priceScaleTypeModel.PriceScaleTypeCode;
                priceScaleTypeObj.PeriodID = priceScaleTypeModel.PeriodID;


                // Only CreatedAt is stamped on insert, from the local server clock; UpdatedAt is
                // left unset.
                priceScaleTypeObj.CreatedAt = DateTime.Now;
                AddNew(priceScaleTypeObj);
                // The cache is cleared only after AddNew returns, so a failed insert leaves the
                // cached list as it was.
                cacheProvider.Remove("GetALLPriceScaleType");
                // Returns the ID as it stands on the entity after AddNew; the validation branch
                // below returns 0, which callers can treat as failure.
                return priceScaleTypeObj.PriceScaleTypeID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx) {
                string strError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors) {
                    // strError is reassigned for each entity, so with several invalid entities
                    // only the last one's header and property lines reach the log; one entity with
                    // errors on two properties gives a header plus two "- Property" lines.
                    strError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors) {
                        strError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                //Call Error Log Procedure
                ErrorLogHandling errobj = new ErrorLogHandling();
                errobj.SaveError("", "System", "PriceScaleTypeRepository/AddPriceScaleType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), strError);
                // Validation failures are swallowed after logging and reported as 0.
                return 0;
            }
            catch (Exception e) {
                // Any other exception is rethrown without being logged here.
                throw e;
            }
        }
        #endregion
        #region "Update"
        /// <summary>
        /// To Edit Price Scale Type
        /// </summary>
        /// <param name="priceScaleTypeModel"></param>
        /// <returns></returns>
        public bool UpdatePriceScaleType(PriceScaleTypeModel priceScaleTypeModel) {
            try {
                // Loads the tracked entity by ID. If no row matches, the result is null and the
                // next assignment throws NullReferenceException, which the general catch rethrows
                // instead of returning false.
                PriceScaleType priceScaleTypeObj = dataContext.PriceScaleTypes.FirstOrDefault(PriceScaleTypeObj => PriceScaleTypeObj.PriceScaleTypeID == priceScaleTypeModel.PriceScaleTypeID);
                priceScaleTypeObj.PriceScaleTypeName = priceScaleTypeModel.PriceScaleTypeName;
                priceScaleTypeObj.PriceScaleTypeDescription = priceScaleTypeModel.PriceScaleTypeDescription;
                priceScaleTypeObj.EquipmentTypeID = priceScaleTypeModel.EquipmentTypeID;
                priceScaleTypeObj.Duration = priceScaleTypeModel.Duration;
                priceScaleTypeObj.PriceScaleTypeCode = priceScaleTypeModel.PriceScaleTypeCode;
                priceScaleTypeObj.PeriodID = priceScaleTypeModel.PeriodID;
                priceScaleTypeObj.IsActive = priceScaleTypeModel.IsActive;
                priceScaleTypeObj.UpdatedUser = priceScaleTypeModel.UpdatedUser;
                // CreatedUser is overwritten from the model while CreatedAt is kept, so callers
                // must pass the original creator in the model to keep it.
                priceScaleTypeObj.CreatedUser = priceScaleTypeModel.CreatedUser;
                // UpdatedAt is stamped from the local server clock on each edit.
                priceScaleTypeObj.UpdatedAt = DateTime.Now;

                Update(priceScaleTypeObj);
                // Clearing the key after Update makes the next full-list call pick up the edited
                // name, code or period.
                cacheProvider.Remove("GetALLPriceScaleType");
                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx) {
                string strError = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors) {
                    strError = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);
                    foreach (var validationError in validationErrors.ValidationErrors) {
                        strError += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                    }
                }
                //Call Error Log Procedure
                ErrorLogHandling errobj = new ErrorLogHandling();
                errobj.SaveError("", "System", "PriceScaleTypeRepository/UpdatePriceScaleType", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), strError);
                // A validation failure leaves the cache intact and is reported as false after
                // logging.
                return false;
            }
            catch (Exception e) {
                throw e;
            }
        }
        #endregion
        #region "If Exists"
        /// <summary>
        /// To Check If price ScaleType Exists or Not
        /// </summary>
        /// <param name="priceScaleTypeID"></param>
        /// <param name="priceScaleTypeName"></param>
        /// <param name="priceScaleTypeCode"></param>
        /// <returns></returns>
        public bool IsPriceScaleTypeExists(int priceScaleTypeID, string priceScaleTypeName, string priceScaleTypeCode) {
            try {
                //if price scale Id will be zero then add new else edit
                bool isPriceScaleTypeExists = GetifAny(qc => qc.PriceScaleTypeID != priceScaleTypeID && qc.PriceScaleTypeName == priceScaleTypeName && qc.PriceScaleTypeCode == priceScaleTypeCode);
                return isPriceScaleTypeExists;
            }
            catch (Exception e) {
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError("", "System", "PriceScaleTypeRepository/IsPriceScaleTypeExists", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Price Scale Type Exists Or Not.");
                throw e;
            }
        }
        #endregion
        #region "Delete"
        /// <summary>
        /// To Delete Price Scale Type
        /// </summary>
        /// <param name="priceScaleTypeID"></param>
        /// <returns></returns>
        public bool DeletePriceScaleType(int priceScaleTypeID) {
            try {
                // GetBy returns null when no row has the ID, which leads to a false return with
                // the cache left untouched.
                PriceScaleType priceScaleTypeObj = GetBy(qc => qc.PriceScaleTypeID == priceScaleTypeID);
                if (priceScaleTypeObj != null) {
                    Delete(priceScaleTypeObj);
                    // The cache is cleared only when a row was actually deleted.
                    cacheProvider.Remove("GetALLPriceScaleType");
                    return true;
                }
                else {
                    return false;
                }
            }
            catch (Exception e) {
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError("", "System", "PriceScaleTypeRepository/DeletePriceScaleType", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Delete PriceScale Type.");
                throw e;
            }
        }

        #endregion
        #region " Get Price Scale Type List By EquipMentId"
        /// <summary>
        /// To Get PriceScale Type By EquipMentId
        /// </summary>
        /// <returns></returns>
        public IList<PriceScaleTypeModel> GetPriceScaleTypeListByEquipMentId(int eqipmentId) {
            try {
                // The stored procedure gets eqipmentId as its positional @p0 parameter. The
                // IsActive filter, projection and name ordering then run in memory over its
                // result, so inactive rows are still fetched before being dropped. PeriodID and
                // PeriodName are not filled in this list.
                var getPriceScaleTypeListByEquipmentId = dataContext.PriceScalesTypesWithOtherDatas.SqlQuery("dbo.GetAllPriceScaleListByEqipmentId @p0", eqipmentId)
                                                                .Where(priceScaleType => priceScaleType.IsActive).Select(priceScaleType => new PriceScaleTypeModel {
                                                                    PriceScaleTypeID = priceScaleType.PriceScaleTypeID,
                                                                    PriceScaleTypeName = priceScaleType.PriceScaleTypeName,
                                                                    PriceScaleTypeDescription = priceScaleType.PriceScaleTypeDescription,
                                                                    EquipmentTypeID = priceScaleType.EquipmentTypeID,
                                                                    Duration = priceScaleType.Duration,
                                                                    PriceScaleTypeCode = priceScaleType.PriceScaleTypeCode,
                                                                    EquipmentTypeName = priceScaleType.EquipmentTypeName,
                                                                    IsActive = priceScaleType.IsActive,
                                                                    UpdatedUser = priceScaleType.UpdatedUser,
                                                                    CreatedUser = priceScaleType.CreatedUser,
                                                                    CreatedAt = priceScaleType.CreatedAt,
                                                                    UpdatedAt = priceScaleType.UpdatedAt,
                                                                })
                                                                .OrderBy(pst => pst.PriceScaleTypeName)
                                                                .ToList();
                return getPriceScaleTypeListByEquipmentId;
            }
            catch (Exception e) {
                ErrorLogHandling e1 = new ErrorLogHandling();
                // Logged before rethrowing, like the other read methods, so the caller still sees
                // the failure.
                e1.SaveError("", "System", "PriceScaleRepository/GetPriceScaleTypeListByEquipMentId", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get PriceScale Type List By EquipMentId By EquipMentId");
                throw e;
            }
        }
        #endregion
        public IList<PriceScaleTypeModel> GetPriceScaleTypeByEquipmentId(int id) {
            // Despite its name, this holds the EquipmentTypeID of the equipment whose EquipmentID
            // is id, and 0 means no type was found.
            int equipmentId = 0;
            IList<PriceScaleTypeModel> getpriceScaleTypeList = new List<PriceScaleTypeModel>();
            try {
                // Convert.ToInt32 turns both an empty result and a null type into 0, so a missing
                // equipment row and an untyped one take the same path.
                equipmentId = Convert.ToInt32(dataContext.Equipments.Where(c => c.EquipmentID == id).Select(c => c.EquipmentTypeID).FirstOrDefault());
                // With 0 the stored procedure is skipped: for an id with no Equipments row the
                // method returns the empty list created above, not null.
                if (equipmentId != 0) {
                    // The procedure is called with the equipment type ID, and only the period,
                    // duration and type ID fields are mapped. The ordering by PeriodID runs in
                    // memory after the rows are read.
                    getpriceScaleTypeList = dataContext.GetPriceScaleTypeByEquipmentIdDatas.SqlQuery("dbo.GetPriceScaleTypeByEquipmentId @p0", equipmentId)
                        .Select(p => new PriceScaleTypeModel {
                            PeriodID = p.PeriodID,
                            Duration = p.Duration,
                            PriceScaleTypeID = p.PriceScaleTypeID,
                            PeriodName = p.PeriodName
                        }).OrderBy(p => p.PeriodID)
                          .ToList();
                }
                return getpriceScaleTypeList;
            }
            catch (Exception e) {
                ErrorLogHandling e1 = new ErrorLogHandling();
                e1.SaveError("", "System", "PriceScaleTypeRepository/GetPriceScaleTypeByEquipmentId", e.StackTrace.ToString(), e.Message.ToString(), "Error generating at Get PriceScaleType By EquipmentId.");
                // Logged under this method's tag and rethrown, so callers never get a partial
                // list.
                throw e;
            }
        }

    }
}
