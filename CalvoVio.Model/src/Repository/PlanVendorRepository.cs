/*
 * Reads and writes plan-vendor link rows for one plan, turning entity rows into PlanVendorModel
 * objects and back, with the inherited base-repository helpers doing the inserts, updates, deletes
 * and lookups. Every read method runs its query inside a try block and logs any failure through
 * ErrorLogHandling before rethrowing it. Add and update handle entity validation failures
 * differently: they format the validation messages into one text, log it, and return 0 or false
 * instead of throwing. IsPlanVendorExists is a duplicate check that callers can run before add or
 * update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using System.Data.Entity.Validation;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;

namespace CalvoVio.Model.Repository
{
    public class PlanVendorRepository : BaseRepository<PlanVendor, CalvoVioDBContext>, IPlanVendorRepository
    {
        /// <summary>
        /// Returns the plan's vendor links, both active and inactive, sorted by
        /// PlanVendorReference. An unknown planId gives an empty list, not null.
        /// </summary>
        public IList<PlanVendorModel> GetAllPlanVendor(int planId)
        {
            try
            {
                // This empty list is replaced by the query result below, so it only matters as the
                // declared type.
                List<PlanVendorModel> listEntity = new List<PlanVendorModel>();

                // The correlated subquery matches Relations on RelationID against the link's
                // VendorID and fills RelationName. When no relation matches, FirstOrDefault leaves
                // RelationName null and the row is still returned. The query runs at ToList, so
                // database errors surface inside this try.
                listEntity = dataContext.PlanVendors
                                       .Where(planVendor => planVendor.PlanID == planId)
                                       .Select(planVendor => new PlanVendorModel()
                                       {
                                           PlanVendorID = planVendor.PlanVendorID,
                                           VendorID = planVendor.VendorID,
                                           RelationName = dataContext.Relations.Where(r => r.RelationID == planVendor.VendorID).Select(r => r.RelationName).FirstOrDefault(),
                                           PlanID = planVendor.PlanID,
                                           PlanVendorReference = planVendor.PlanVendorReference,
                                           CreatedAt = planVendor.CreatedAt,
                                           CreatedUser = planVendor.CreatedUser,
                                           UpdatedAt = planVendor.UpdatedAt,
                                           UpdatedUser = planVendor.UpdatedUser,
                                           IsActive = planVendor.IsActive
                                       }).OrderBy(b => b.PlanVendorReference).ToList();

                return listEntity;
            }

            catch (Exception ex)
            {
                // The error is logged with the method path and a fixed description, then rethrown,
                // so callers still see the failure.
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError(string.Empty, "System", "PlanVendorRepository/GetAllPlanVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Plan Vendor.");
                throw ex;
            }
        }

        /// <summary>
        /// Same projection and ordering as GetAllPlanVendor, but keeps only rows whose IsActive is
        /// true. Inactive links for the plan are left out.
        /// </summary>
        public IList<PlanVendorModel> GetAllActivePlanVendor(int planId)
        {
            try
            {
                List<PlanVendorModel> listEntity = new List<PlanVendorModel>();

                listEntity = dataContext.PlanVendors
                                       .Where(planVendor => planVendor.IsActive == true && planVendor.PlanID == planId)
                                       .Select(planVendor => new PlanVendorModel()
                                       {
                                           PlanVendorID = planVendor.PlanVendorID,
                                           VendorID = planVendor.VendorID,
                                           RelationName = dataContext.Relations.Where(r => r.RelationID == planVendor.VendorID).Select(r => r.RelationName).FirstOrDefault(),
                                           PlanID = planVendor.PlanID,
                                           PlanVendorReference = planVendor.PlanVendorReference,
                                           CreatedAt = planVendor.CreatedAt,
                                           CreatedUser = planVendor.CreatedUser,
                                           UpdatedAt = planVendor.UpdatedAt,
                                           UpdatedUser = planVendor.UpdatedUser,
                                           IsActive = planVendor.IsActive
                                       }).OrderBy(b => b.PlanVendorReference).ToList();

                return listEntity;
            }

            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError(string.Empty, "System", "PlanVendorRepository/GetAllActivePlanVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Active Plan Vendor.");
                throw ex;
            }
        }

        /// <summary>
        /// Looks up a single link by its ID. RelationName is not filled here. If no row has that
        /// ID, the method returns null rather than throwing.
        /// </summary>
        public PlanVendorModel GetPlanVendorByPlanVendorID(int planvendorId)
        {
            try
            {
                PlanVendorModel retEntity = dataContext.PlanVendors.Where(planVendor => planVendor.PlanVendorID == planvendorId)
                                               .Select(planVendor => new PlanVendorModel()
                                               {
                                                   PlanVendorID = planVendor.PlanVendorID,
                                                   VendorID = planVendor.VendorID,
                                                   PlanID = planVendor.PlanID,
                                                   PlanVendorReference = planVendor.PlanVendorReference,
                                                   CreatedAt = planVendor.CreatedAt,
                                                   CreatedUser = planVendor.CreatedUser,
                                                   UpdatedAt = planVendor.UpdatedAt,
                                                   UpdatedUser = planVendor.UpdatedUser,
                                                   IsActive = planVendor.IsActive
                                               }).FirstOrDefault();
                return retEntity;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();

                error.SaveError(string.Empty, "System", "PlanVendorRepository/GetPlanVendorByPlanVendorID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Plan Vendor By Plan Vendor ID");

                throw ex;
            }
        }
        /// <summary>
        /// Builds a new PlanVendor entity from the model. PlanVendorID and UpdatedAt are not copied
        /// from the model. CreatedAt is always set to the server's local time, whatever the caller
        /// sent.
        /// </summary>
        public int AddNewPlanVendor(PlanVendorModel planvendorModel)
        {

            try
            {
                PlanVendor planVendor = new PlanVendor();

                planVendor.VendorID = planvendorModel.VendorID;
                planVendor.PlanID = planvendorModel.PlanID;
                planVendor.PlanVendorReference = planvendorModel.PlanVendorReference;
                planVendor.IsActive = planvendorModel.IsActive;
               
                planVendor.CreatedUser = planvendorModel.CreatedUser;
                planVendor.UpdatedUser = planvendorModel.UpdatedUser;
                planVendor.CreatedAt = DateTime.Now;

                // The insert goes through the inherited AddNew helper. Any validation failure
                // raised here is caught below.
                AddNew(planVendor);

                // This returns the PlanVendorID generated by the insert. Callers get 0 from the
                // validation catch.
                return planVendor.PlanVendorID;
            }
            catch (DbEntityValidationException ex)
            {
                // The message is built as a header naming the entity type and state, followed by
                // one line per failing property. For example: a header line for PlanVendor in
                // Added state, then a line giving the property PlanVendorReference and its error
                // message.
                string error = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                // Validation failures are logged and reported as 0 instead of being thrown.
                ErrorLogHandling newError = new ErrorLogHandling();
                newError.SaveError(string.Empty, "System", "PlanVendorRepository/AddNewPlanVendor", ex.StackTrace.ToString(), ex.Message.ToString(), error);
                return 0;
            }
            catch (Exception ex)
            {
                // Exceptions other than validation failures are rethrown without being logged
                // here.
                throw ex;
            }

        }

        /// <summary>
        /// Loads the tracked entity by the model's PlanVendorID and overwrites its fields with the
        /// model's values. CreatedUser is taken from the model, while CreatedAt is left as stored.
        /// </summary>
        public bool UpdatePlanVendor(PlanVendorModel planvendorModel)
        {
            try
            {
                // If no row matches, planVendor is null and the first assignment throws. The
                // general catch rethrows that exception, so a missing row gives the caller an
                // exception, not false.
                PlanVendor planVendor = dataContext.PlanVendors.FirstOrDefault(vobj => vobj.PlanVendorID == planvendorModel.PlanVendorID);


                planVendor.PlanVendorID = planvendorModel.PlanVendorID;
                planVendor.VendorID = planvendorModel.VendorID;
                planVendor.PlanID = planvendorModel.PlanID;
                planVendor.PlanVendorReference = planvendorModel.PlanVendorReference;
                planVendor.IsActive = planvendorModel.IsActive;
                planVendor.CreatedUser = planvendorModel.CreatedUser;
                planVendor.UpdatedUser = planvendorModel.UpdatedUser;
                // UpdatedAt is always stamped with local time here, whatever the model carries.
                planVendor.UpdatedAt = DateTime.Now;

                Update(planVendor);
                // True means the inherited Update call finished. False is returned only from the
                // validation catch.
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                string error = string.Empty;
                foreach (var eve in ex.EntityValidationErrors)
                {
                    error = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        error += Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling newError = new ErrorLogHandling();
                newError.SaveError(string.Empty, "System", "PlanVendorRepository/UpdatePlanVendor", ex.StackTrace.ToString(), ex.Message.ToString(), error);

                return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true both when a row was removed and when no row had that ID. Lookup or delete
        /// failures are logged and rethrown.
        /// </summary>
        public bool DeletePlanVendor(int planvendorId)
        {
            try
            {
                PlanVendor planVendor = GetBy(ev => ev.PlanVendorID == planvendorId);

                if (planVendor != null)
                {

                    Delete(planVendor);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();
                error.SaveError(string.Empty, "System", "PlanVendorRepository/DeletePlanVendor", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Plan Vendor in PlanVendorRepository");
                throw ex;
            }
        }
        /// <summary>
        /// Reports whether some other row already links the same vendor, plan and reference.
        /// Leaving out the row with planvendorId lets an update keep its own values. For example,
        /// if row 5 has vendor 7, plan 3 and reference "A", passing 5, 7, 3, "A" matches nothing,
        /// so the result is false.
        /// </summary>
        public bool IsPlanVendorExists(int planvendorId, int vendorid, int planid, string planvendorreference)
        {
            try
            {
                // Reference comparison is plain equality inside the predicate. How case and nulls
                // are treated depends on how GetifAny evaluates it.
                return GetifAny(f => (f.PlanVendorID != planvendorId) && (f.VendorID == vendorid) && (f.PlanID == planid) && (f.PlanVendorReference == planvendorreference));
            }
            catch (Exception ex)
            {
                ErrorLogHandling error = new ErrorLogHandling();

                error.SaveError(string.Empty, "System", "PlanVendorRepository/IsPlanVendorExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Plan Vendor Exists in PlanVendorRepository");

                throw ex;
            }
        }
    }
}
