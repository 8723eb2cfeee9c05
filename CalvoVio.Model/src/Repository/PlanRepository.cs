/*
 * Reads and writes plan rows through the entity context inherited from BaseRepository, mapping
 * them to and from PlanModel objects. The two list reads go through cacheProvider under fixed
 * keys. Each write (add, update, soft delete) removes both keys, so the next list read reloads
 * from the database. Most failures are logged through ErrorLogHandling and rethrown, but entity
 * validation failures on add and update are logged and returned as 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.ErrorHanddling;
using System.Configuration;
using System.Data.Entity.Validation;
using CalvoVio.Helper;
using CalvoVio.DAL.Entity;

namespace CalvoVio.Model.Repository
{
    public class PlanRepository : BaseRepository<CalvoVio.DAL.Entity.Plan, CalvoVio.DAL.CalvoVioDBContext>, IPlanRepository
    {
        /// <summary>
        /// GetAllPlans and GetAllActivePlanList read and fill this cache, and AddPlan, UpdatePlan
        /// and DeletePlan remove the same key strings, so any new cached list needs a key that the
        /// write methods also remove.
        /// </summary>
        private CacheProvider cacheProvider = new CacheProvider();
        public PlanModel GetPlanByPlanID(int planId) {
            PlanModel planModel;
            try
            {
                // Looks the plan up by ID without checking IsDeleted, so soft-deleted plans are
                // still returned with IsDeleted copied through; FirstOrDefault gives null when no
                // row matches, and VATRateName is not filled here.
                planModel = dataContext.Plans.Where(plan => plan.PlanID == planId).Select(plan => new PlanModel
                {
                    PlanID = plan.PlanID,
                    PlanName = plan.PlanName,
                    PlanDescription = plan.PlanDescription,
                    PlanPrice = plan.PlanPrice,
                    VATRateID = plan.VATRateID,
                    IsActive = plan.IsActive,
                    CreatedUser = plan.CreatedUser,
                    UpdatedUser = plan.UpdatedUser,
                    CreatedAt = plan.CreatedAt,
                    UpdatedAt = plan.UpdatedAt,
                    Comments = plan.Comments,
                    IsDeleted = plan.IsDeleted
                }).FirstOrDefault();                
            }
            catch (Exception ex)
            {
                // Logs with a fixed user of System and the method path, then rethrows so the
                // caller still sees the failure.
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PlanRepository/GetPlanByPlanID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Plan By Plan ID");
                throw ex;
            }
            return planModel;
        }

        /// <summary>
        /// Get all plans that are not deleted
        /// </summary>
        /// <returns>IList<PlanModel></returns>
        public IList<PlanModel> GetAllPlans()
        {
            List<PlanModel> lst = new List<PlanModel>();
            String key = "";
            try
            {
                // The key must match the string removed in AddPlan, UpdatePlan and DeletePlan;
                // renaming it only here would leave stale lists after writes.
                key = "GetAllPlans";
                bool isCacheDisable = CommanMethods.IsDisableCache();
                string AllowdDisableCacheKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");                
                // The cache is checked before either disable setting is used, so those settings
                // only stop new entries from being stored; an entry already present is still
                // served until it expires or a write removes it.
                if (cacheProvider.IsSet(key))
                {
                    lst = (List<PlanModel>)cacheProvider.Get(key);
                    return lst;
                }
                else
                {
                    // One query selects non-deleted plans, inactive ones included, looks up
                    // VATRateName from VATRates for each plan (null when no rate has that ID), and
                    // sorts by PlanName. IsDeleted is left at its default in the model.
                    lst = dataContext.Plans.Where(plan => plan.IsDeleted == false)
                        .Select(plan => new PlanModel
                        {
                            PlanID = plan.PlanID,
                            PlanName = plan.PlanName,
                            PlanDescription = plan.PlanDescription,
                            PlanPrice = plan.PlanPrice,
                            VATRateID = plan.VATRateID,
                            VATRateName = dataContext.VATRates.Where(vr => vr.VATRateID == plan.VATRateID)
                            .Select(v => v.VATRateName ).FirstOrDefault(),
                            IsActive = plan.IsActive,
                            CreatedUser = plan.CreatedUser,
                            UpdatedUser = plan.UpdatedUser,
                            CreatedAt = plan.CreatedAt,
                            UpdatedAt = plan.UpdatedAt,
                            Comments = plan.Comments
                        }).OrderBy(p => p.PlanName).ToList();
                    // The config check is a case-insensitive substring match: with
                    // DisableCacheByKey set to "GetAllPlans,Other", the lowercased value contains
                    // "getallplans", so the list is returned without being cached. The switch read
                    // through CommanMethods turns caching off for every key.
                    if (!isCacheDisable && !AllowdDisableCacheKey.ToLower().Contains(key.ToLower())) // AllowdDisableCacheKey will have the SpCalling function list so that, you can control cache from config key
                    {
                        cacheProvider.Set(key, lst, 1440);
                    }
                    return lst;
                }                
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PlanRepository/GetAllPlans", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Plans");
                throw ex;
            }
        }

        /// <summary>
        /// Get all active plans
        /// </summary>
        /// <returns>IList<PlanModel></returns>
        public IList<PlanModel> GetAllActivePlanList()
        {
            List<PlanModel> lst = new List<PlanModel>();
            String key = "";
            try
            {
                // Same caching scheme as GetAllPlans under its own key, which every write method
                // also removes.
                key = "GetAllActivePlanList";
                bool isCacheDisable = CommanMethods.IsDisableCache();
                string AllowdDisableCacheKey = ConfigurationManager.AppSettings.Get("DisableCacheByKey");
                if (cacheProvider.IsSet(key))
                {
                    lst = (List<PlanModel>)cacheProvider.Get(key);
                    return lst;
                }
                else
                {
                    // Differs from GetAllPlans only in also requiring IsActive, so a plan that is
                    // inactive or deleted is left out.
                    lst = dataContext.Plans.Where(plan => plan.IsActive == true && plan.IsDeleted == false)
                        .Select(plan => new PlanModel
                        {
                            PlanID = plan.PlanID,
                            PlanName = plan.PlanName,
                            PlanDescription = plan.PlanDescription,
                            PlanPrice = plan.PlanPrice,
                            VATRateID = plan.VATRateID,
                            VATRateName = dataContext.VATRates.Where(vr => vr.VATRateID == plan.VATRateID)
                            .Select(v => v.VATRateName).FirstOrDefault(),
                            IsActive = plan.IsActive,
                            CreatedUser = plan.CreatedUser,
                            UpdatedUser = plan.UpdatedUser,
                            CreatedAt = plan.CreatedAt,
                            UpdatedAt = plan.UpdatedAt,
                            Comments = plan.Comments
                        }).OrderBy(p => p.PlanName).ToList();
                    if (!isCacheDisable && !AllowdDisableCacheKey.ToLower().Contains(key.ToLower())) // AllowdDisableCacheKey will have the SpCalling function list so that, you can control cache from config key
                    {
                        cacheProvider.Set(key, lst, 1440);
                    }
                    return lst;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PlanRepository/GetAllActivePlanList", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All active Plans");
                throw ex;
            }
        }

        /// <summary>
        /// Add new Plan.
        /// </summary>
        /// <param name="planModel"></param>
        /// <returns>PlanID as Int</returns>
        public int AddPlan(PlanModel planModel)
        {
            try
            {
                // CreatedAt is stamped with local server time, UpdatedAt is left unset, and
                // IsDeleted is forced false whatever the model carries.
                Plan plan = new Plan();
                plan.PlanID = planModel.PlanID;
                plan.PlanName = planModel.PlanName;
                plan.PlanDescription = planModel.PlanDescription;
                plan.PlanPrice = planModel.PlanPrice;
                plan.VATRateID = planModel.VATRateID;
                plan.IsActive = planModel.IsActive;
                plan.CreatedUser = planModel.CreatedUser;
                plan.UpdatedUser = planModel.UpdatedUser;
                plan.CreatedAt = DateTime.Now;
                plan.Comments = planModel.Comments;
                plan.IsDeleted = false;
                // Cache removal comes after AddNew, so if AddNew throws, the cached lists stay as
                // they were. The returned PlanID is whatever the entity holds once AddNew returns.
                AddNew(plan);
                cacheProvider.Remove("GetAllPlans");
                cacheProvider.Remove("GetAllActivePlanList");
                return plan.PlanID;
            }
            catch (DbEntityValidationException dbEx)
            {
                // Builds a message naming each failing property and its error for the log.
                string errMessage = string.Empty;
                foreach (var e in dbEx.EntityValidationErrors)
                {
                    errMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", e.Entry.Entity.GetType().Name, e.Entry.State);
                    foreach (var ve in e.ValidationErrors)
                    {
                        errMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);                        
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PlanRepository/AddPlan", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errMessage);                
                // A validation failure is reported as 0 rather than an exception, so callers must
                // treat 0 as failure; other exceptions are rethrown without being logged here.
                return 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public bool UpdatePlan(PlanModel planModel)
        {
            try
            {
                // Loads the entity by ID and overwrites the editable fields. CreatedUser and
                // CreatedAt keep their stored values, and UpdatedAt is stamped with local time.
                Plan plan = dataContext.Plans.Where(planObj => planObj.PlanID == planModel.PlanID).FirstOrDefault();
                plan.PlanID = planModel.PlanID;
                plan.PlanName = planModel.PlanName;
                plan.PlanDescription = planModel.PlanDescription;
                plan.PlanPrice = planModel.PlanPrice;
                plan.VATRateID = planModel.VATRateID;
                plan.IsActive = planModel.IsActive;
                plan.UpdatedUser = planModel.UpdatedUser;
                plan.UpdatedAt = DateTime.Now;
                plan.Comments = planModel.Comments;
                // Forcing IsDeleted to false means saving an edit to a soft-deleted plan brings it
                // back into both lists.
                plan.IsDeleted = false;
                Update(plan);
                cacheProvider.Remove("GetAllPlans");
                cacheProvider.Remove("GetAllActivePlanList");
                return true;
            }
            catch (DbEntityValidationException dbEx)
            {
                string errMessage = string.Empty;
                foreach (var e in dbEx.EntityValidationErrors)
                {
                    errMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", e.Entry.Entity.GetType().Name, e.Entry.State);
                    foreach (var ve in e.ValidationErrors)
                    {
                        errMessage += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PlanRepository/UpdatePlan", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), errMessage);
                // As in AddPlan, a validation failure becomes false after logging, while other
                // exceptions propagate.
                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Update Is Delete to true
        /// </summary>
        /// <param name="planId"></param>
        /// <returns></returns>
        public bool DeletePlan(int planId)
        {
            try
            {
                // Soft delete: the row is kept with IsDeleted true and IsActive false, so both
                // list queries drop it while GetPlanByPlanID can still load it.
                var plan = GetBy(p => p.PlanID == planId);
                if (plan != null)
                {
                    plan.IsDeleted = true;
                    plan.IsActive = false;
                    Update(plan);
                    cacheProvider.Remove("GetAllPlans");
                    cacheProvider.Remove("GetAllActivePlanList");
                }
                // Returns true even when no plan has that ID; the caches are cleared only when a
                // row was changed.
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PlanRepository/DeletePlan", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Plan");
                throw ex;
            }
        }

        /// <summary>
        /// Check if plan with same name is exists or not
        /// </summary>
        /// <param name="planId"></param>
        /// <param name="planName"></param>
        /// <returns></returns>
        public bool IsPlanExists(int planId, string planName)
        {
            bool isPlanExists;
            try
            {
                // Excluding planId lets an edit keep its own name: for plan 5 named Gold, (5,
                // "Gold") is false unless a different plan is also named Gold. Soft-deleted plans
                // are not filtered, so a deleted plan's name still counts as taken.
                isPlanExists = GetifAny(p =>  p.PlanID != planId && p.PlanName == planName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorLogHandling = new ErrorLogHandling();
                errorLogHandling.SaveError("", "System", "PlanRepository/IsPlanExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Plan Exists Or Not");
                throw ex;
            }
            return isPlanExists;
        }

        
    }
}
