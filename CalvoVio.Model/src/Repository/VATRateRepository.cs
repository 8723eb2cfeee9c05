/*
 * Reads, creates, updates and soft-deletes VAT rate rows through the base repository's
 * dataContext, and maps each entity to a VATRateModel for callers. The two list reads share one
 * caching pattern: return the list stored under a fixed key if one is present, otherwise query,
 * sort by name and store the result unless caching is turned off. Every write method removes both
 * list keys after it succeeds, so the next list read queries again. Most failures are logged
 * through ErrorLogHandling and rethrown, but add and update turn entity validation errors into a 0
 * or false result.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using System.Configuration;

namespace CalvoVio.Model.Repository
{
    public class VATRateRepository : BaseRepository<VATRate, CalvoVioDBContext>, IVATRateRepository
    {
        /// <summary>
        /// The keys "GetAllVATRate" and "GetAllVATRateList" are read by the two list methods and
        /// removed by every write in this class, so a new cached list needs its key removed in each
        /// write as well.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();

        #region Method

        /// <summary>
        /// Method to bind all VAT Rate
        /// </summary>        
        public IList<VATRateModel> GetAllVATRate()
        {
            try
            {
                List<VATRateModel> VATRateObjectList = new List<VATRateModel>(); ;
                string cachekey = "";
                // The same key is used for the cache lookup and for the DisableCacheByKey check
                // below.
                cachekey = "GetAllVATRate";

                bool disablecache = CommanMethods.IsDisableCache();
                // The DisableCacheByKey app setting must exist: if it is missing, Get returns null
                // and ToString throws, so the method logs and fails even when a cached list is
                // available.
                string disablecachekey = ConfigurationManager.AppSettings.Get("DisableCacheByKey").ToString();


                // On a cache hit the stored object is cast back to List<VATRateModel>, so anything
                // stored under this key must have that type.
                if (cacheProvider.IsSet(cachekey))
                {
                    VATRateObjectList = (List<VATRateModel>)cacheProvider.Get(cachekey);

                    return VATRateObjectList;
                }
                else
                {

                    // SqlQuery sends "GetAllValidVatRateList" as raw SQL, so the database decides
                    // which rows come back. The projection and the sort by VATRateName then run in
                    // memory over the materialized entities.
                    VATRateObjectList = (from vatrate in dataContext.VATRates.SqlQuery("GetAllValidVatRateList")
                                         select new VATRateModel
                                         {
                                             VATRateID = vatrate.VATRateID,
                                             VATRateName = vatrate.VATRateName,
                                             VATRatePercentage = vatrate.VATRatePercentage,
                                             VATRateDescription = vatrate.VATRateDescription,
                                             ValidFrom = vatrate.ValidFrom,
                                             ValidTo = vatrate.ValidTo,
                                             IsActive = vatrate.IsActive,
                                             CreatedUser = vatrate.CreatedUser,
                                             UpdatedUser = vatrate.UpdatedUser,
                                             CreatedAt = vatrate.CreatedAt,
                                             UpdatedAt = vatrate.UpdatedAt,
                                             IsDeleted = vatrate.IsDeleted,
                                             ExternalReference = vatrate.ExternalReference
                                         }).OrderBy(v => v.VATRateName).ToList();
                    // The key check is a case-insensitive substring match. For example, a
                    // DisableCacheByKey value of "GetAllVATRateList" contains "getallvatrate", so
                    // it turns off caching here as well. A value of "GetAllVATRate" does not
                    // contain "getallvatratelist", so the other list is still cached.
                    if (!disablecache && !disablecachekey.ToLower().Contains(cachekey.ToLower()))
                    {
                        // 1440 is the duration passed to the cache provider for this entry.
                        cacheProvider.Set(cachekey, VATRateObjectList, 1440);
                    }

                    return VATRateObjectList;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                // The error is logged with the "System" user and this method's path, then rethrown
                // so the caller still sees the failure.
                errorlog.SaveError("", "System", "VATRateRepository/GetAllVATRate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All VAT Rate");
                throw ex;
            }
        }

        /// <summary>
        /// Method to get VAT Rate by VATRateID
        /// </summary>
        /// <param name="vatrateId"></param>
        /// <returns></returns>
        public VATRateModel GetVATRateByVATRateID(int vatrateId)
        {
            try
            {
                // The Select is translated into the query and FirstOrDefault returns null when no
                // row has this id. There is no IsDeleted filter, so soft-deleted rates are still
                // returned.
                var retval = dataContext.VATRates.Where(vatrate => vatrate.VATRateID == vatrateId).Select(vatrate => new VATRateModel
                {
                    VATRateID = vatrate.VATRateID,
                    VATRateName = vatrate.VATRateName,
                    VATRateDescription = vatrate.VATRateDescription,
                    VATRatePercentage = vatrate.VATRatePercentage,
                    ValidFrom = vatrate.ValidFrom,
                    ValidTo = vatrate.ValidTo,
                    IsActive = vatrate.IsActive,
                    CreatedAt = vatrate.CreatedAt,
                    CreatedUser = vatrate.CreatedUser,
                    UpdatedAt = vatrate.UpdatedAt,
                    UpdatedUser = vatrate.UpdatedUser,
                    IsDeleted = vatrate.IsDeleted,
                    ExternalReference = vatrate.ExternalReference
                }).FirstOrDefault();


                return retval;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/GetVATRateByVATRateID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get VAT Rate By VAT Rate ID");
                throw ex;
            }
        }

        /// <summary>
        /// Method to add new VAT Rate
        /// </summary>
        /// <param name="vatrateModel"></param>
        /// <returns></returns>
        public int AddNewVATRate(VATRateModel vatrateModel)
        {
            try
            {

                // A new entity is filled field by field from the model. VATRateID is left for the
                // database to assign.
                var VATRate = new VATRate();

                VATRate.VATRateName = vatrateModel.VATRateName;
                VATRate.VATRateDescription = vatrateModel.VATRateDescription;
                VATRate.VATRatePercentage = vatrateModel.VATRatePercentage;
                VATRate.ValidFrom = vatrateModel.ValidFrom;
                VATRate.ValidTo = vatrateModel.ValidTo;
                VATRate.VATRatePercentage = vatrateModel.VATRatePercentage;
                VATRate.IsActive = vatrateModel.IsActive;
                VATRate.CreatedUser = vatrateModel.CreatedUser;
                VATRate.UpdatedUser = vatrateModel.UpdatedUser;
                // CreatedAt uses the server's local time. UpdatedAt is not set on insert, and
                // IsDeleted always starts as false whatever the model holds.
                VATRate.CreatedAt = DateTime.Now;
                VATRate.IsDeleted = false;
                VATRate.ExternalReference = vatrateModel.ExternalReference;

                // AddNew comes from the base repository. The id returned below is whatever
                // VATRateID holds on the entity after this call.
                AddNew(VATRate);

                // Both cached lists are dropped only after AddNew returns. A failed insert
                // therefore leaves the cache as it was.
                cacheProvider.Remove("GetAllVATRate");
                cacheProvider.Remove("GetAllVATRateList");


                // Returns the key as it stands on the entity after AddNew has run.
                return VATRate.VATRateID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string errormessage = string.Empty;
                // errormessage is reassigned for each entity, not appended to. If two entries fail
                // validation, only the header and property errors of the last one reach the log.
                foreach (var eve in e.EntityValidationErrors)
                {
                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        // Each property error is added on its own line under its entity's header,
                        // in the form - Property: "Name", Error: "message".
                        errormessage = errormessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/AddNewVATRate", e.StackTrace.ToString(), e.Message.ToString(), errormessage);
                // A result of 0 signals a validation failure that has already been logged. Any
                // other exception goes to the next catch and is rethrown.
                return 0;

            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Method to Update VAT Rate
        /// </summary>
        /// <param name="vatrateModel"></param>
        /// <returns></returns>
        public bool UpdateVATRate(VATRateModel vatrateModel)
        {
            try
            {

                // If no row has this id, VATRate is null and the next assignment throws. That
                // exception goes to the general catch and propagates.
                var VATRate = dataContext.VATRates.FirstOrDefault(vatrateobj => vatrateobj.VATRateID == vatrateModel.VATRateID);

                VATRate.VATRateID = vatrateModel.VATRateID;
                VATRate.VATRateName = vatrateModel.VATRateName;
                VATRate.VATRateDescription = vatrateModel.VATRateDescription;
                VATRate.VATRatePercentage = vatrateModel.VATRatePercentage;
                VATRate.ValidFrom = vatrateModel.ValidFrom;
                VATRate.ValidTo = vatrateModel.ValidTo;
                VATRate.IsActive = vatrateModel.IsActive;
                // CreatedUser is overwritten from the model as well, so callers must send the
                // original creator back or it is lost.
                VATRate.CreatedUser = vatrateModel.CreatedUser;
                VATRate.UpdatedUser = vatrateModel.UpdatedUser;
                VATRate.UpdatedAt = DateTime.Now;
                // Forcing IsDeleted to false means that updating a soft-deleted rate brings it
                // back into GetAllVATRateList.
                VATRate.IsDeleted = false;
                VATRate.ExternalReference = vatrateModel.ExternalReference;

                // Both cache keys are removed only after Update returns, so a failed update leaves
                // the cached lists unchanged.
                Update(VATRate);

                cacheProvider.Remove("GetAllVATRate");
                cacheProvider.Remove("GetAllVATRateList");

                return true;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                string errormessage = string.Empty;
                foreach (var eve in e.EntityValidationErrors)
                {
                    errormessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        errormessage = errormessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/UpdateVATRate", e.StackTrace.ToString(), e.Message.ToString(), errormessage);
                // A result of false means a validation failure that has already been logged. Other
                // errors are rethrown, as in AddNewVATRate.
                return false;

            }
            catch (Exception e) { throw e; }
        }

        /// <summary>
        /// Method to Delete VAT Rate
        /// </summary>
        /// <param name="vatrateId"></param>
        /// <returns></returns>
        public bool DeleteVATRate(int vatrateId)
        {
            try
            {
                // GetBy is the base repository's lookup. When it finds nothing, the method skips
                // all work and still returns true.
                var vatratedata = GetBy(cp => cp.VATRateID == vatrateId);

                if (vatratedata != null)
                {
                    #region Check For Relationship
                    // The same id is looked up a second time, directly on dataContext. The rate is
                    // only marked deleted when this second lookup also finds a row.
                    var vatrate = dataContext.VATRates.Where(cp => cp.VATRateID == vatratedata.VATRateID).FirstOrDefault();

                    if (vatrate != null)
                    {
                        // This is a soft delete: the row stays in the table and is hidden from
                        // GetAllVATRateList through IsDeleted. IsActive is cleared at the same
                        // time.
                        vatratedata.IsDeleted = true;
                        vatratedata.IsActive = false;
                        Update(vatratedata);
                        cacheProvider.Remove("GetAllVATRate");
                        cacheProvider.Remove("GetAllVATRateList");
                    }
                    else
                    {
                        // false means the relationship check found no row, and the rate is not
                        // marked deleted.
                        return false;
                    }
                    #endregion
                }
                // Reached both after a successful soft delete and when GetBy found no row, so true
                // does not prove that a row was changed.
                return true;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/DeleteVATRate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete VAT Rate");
                throw ex;
            }
        }

        /// <summary>
        /// Method to check if vat rate exists or not
        /// </summary>
        /// <param name="vatrateId"></param>
        /// <param name="vatrateName"></param>
        /// <returns></returns>
        public bool IsVATRateExists(int vatrateId, string vatrateName)
        {
            try
            {
                // The rate's own id is excluded, so a rename check during an update does not match
                // the row itself. For example, rate 5 saved again as "Standard" gives false unless
                // another non-deleted rate already has that name. Soft-deleted names never count
                // as taken.
                return GetifAny(f => f.VATRateID != vatrateId && f.VATRateName == vatrateName && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/IsVATRateExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is VATRate Exists");
                throw ex;
            }
        }

        /// <summary>
        /// Unlike DeleteVATRate, this sets only IsDeleted and leaves IsActive as it was.
        /// </summary>
        public bool UpdateIsDeletedVATRate(int vatrateId)
        {
            try
            {
                var vat = dataContext.VATRates.FirstOrDefault(l => l.VATRateID == vatrateId);
                if (vat != null)
                {
                    vat.IsDeleted = true;
                    Update(vat);
                    cacheProvider.Remove("GetAllVATRate");
                    cacheProvider.Remove("GetAllVATRateList");
                    return true;
                }
                // Returns false when no row has the id, where DeleteVATRate would return true in
                // the same case.
                return false;
            }
            catch (Exception ex)
            {

                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/UpdateIsDeletedVATRate", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted VAT Rate");
                throw ex;
            }
        }

        /// <summary>
        /// Method to Bind all VAT Rate.
        /// </summary>
        /// <returns></returns>
        public IList<VATRateModel> GetAllVATRateList()
        {
            try
            {
                // Same cache pattern as GetAllVATRate but under its own key. A DisableCacheByKey
                // value containing "GetAllVATRateList" turns off caching for both lists.
                List<VATRateModel> vatRateObjectList = new List<VATRateModel>();
                string cachekey = "";
                cachekey = "GetAllVATRateList";
                bool disablecache = CommanMethods.IsDisableCache();
                string disablecachekey = ConfigurationManager.AppSettings.Get("DisableCacheByKey").ToString();
                if (cacheProvider.IsSet(cachekey))
                {
                    vatRateObjectList = (List<VATRateModel>)cacheProvider.Get(cachekey);
                    return vatRateObjectList;
                }
                else
                {
                    // The IsDeleted filter runs in the database, while the projection and the name
                    // sort are applied to its results. Inactive rates and rates outside their
                    // ValidFrom/ValidTo range are still included.
                    vatRateObjectList = (from vatrate in dataContext.VATRates.Where(vatrate => vatrate.IsDeleted == false)
                                         select new VATRateModel
                                         {
                                             VATRateID = vatrate.VATRateID,
                                             VATRateName = vatrate.VATRateName,
                                             VATRatePercentage = vatrate.VATRatePercentage,
                                             VATRateDescription = vatrate.VATRateDescription,
                                             ValidFrom = vatrate.ValidFrom,
                                             ValidTo = vatrate.ValidTo,
                                             IsActive = vatrate.IsActive,
                                             CreatedUser = vatrate.CreatedUser,
                                             UpdatedUser = vatrate.UpdatedUser,
                                             CreatedAt = vatrate.CreatedAt,
                                             UpdatedAt = vatrate.UpdatedAt,
                                             IsDeleted = vatrate.IsDeleted,
                                             ExternalReference = vatrate.ExternalReference
                                         }).OrderBy(v => v.VATRateName).ToList();
                    if (!disablecache && !disablecachekey.ToLower().Contains(cachekey.ToLower()))
                    {
                        // The entry is stored with the same 1440 duration as GetAllVATRate and is
                        // removed by every write method in this class.
                        cacheProvider.Set(cachekey, vatRateObjectList, 1440);
                    }
                    return vatRateObjectList;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/GetAllVATRateList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All VAT Rate List");
                throw ex;
            }
        }

        /// <summary>
        /// Method to check is External Reference Exists or not.
        /// </summary>
        /// <param name="externalReference"></param>
        /// <returns></returns>
        public bool IsExternalReferenceExists(string externalReference)
        {
            try
            {
                // All matching rows are loaded only to be counted. Soft-deleted rows count too, so
                // a reference stays taken after its rate is deleted.
                var retval = dataContext.VATRates.Where(u => u.ExternalReference == externalReference).ToList();
                if (retval.Count() > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorlog = new ErrorLogHandling();
                errorlog.SaveError("", "System", "VATRateRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }
        #endregion
    }
}
