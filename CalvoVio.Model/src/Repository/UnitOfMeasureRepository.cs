/*
 * Reads and writes unit-of-measure rows through the base repository and its shared dataContext,
 * copying fields between the UnitOfMeasure entity and UnitOfMeasuresModel in each direction.
 * Deletion is soft: rows are flagged with IsDeleted and IsActive rather than removed, and only the
 * list query and the name check leave flagged rows out. Each method logs failures through
 * ErrorLogHandling with its own route string. Methods that save treat entity-validation failures
 * differently, logging them and returning 0 or false, while other exceptions propagate to the
 * caller.
 */
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.Model.DTO;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Data.Entity.Validation;
using System.Data.Entity;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.ErrorHanddling;


namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Repository for UnitOfMeasure entities over CalvoVioDBContext; dataContext, AddNew, Update,
    /// GetBy and GetifAny come from the base class.
    /// </summary>
    public class UnitOfMeasureRepository : BaseRepository<UnitOfMeasure, CalvoVioDBContext>, IUnitOfMeasureRepository
    {
        public IList<UnitOfMeasuresModel> GetAllUnitOfMeasure()
        {
            IList<UnitOfMeasuresModel> list = new List<UnitOfMeasuresModel>();
            try
            {
                // Only rows not soft-deleted are returned, sorted by name; the projection and the
                // sort are both part of the query before ToList runs it.
                list = dataContext.UnitOfMeasures.Where(unitOfMeasure => unitOfMeasure.IsDeleted == false).Select(unitOfMeasure => new UnitOfMeasuresModel
                {
                    UnitOfMeasureID = unitOfMeasure.UnitOfMeasureID,
                    UnitOfMeasureName = unitOfMeasure.UnitOfMeasureName,
                    IsDeleted = unitOfMeasure.IsDeleted,
                    IsActive = unitOfMeasure.IsActive,
                    CreatedUser = unitOfMeasure.CreatedUser,
                    CreatedAt = unitOfMeasure.CreatedAt,
                    UpdatedUser = unitOfMeasure.UpdatedUser,
                    UpdatedAt = unitOfMeasure.UpdatedAt,
                    ExternalReference = unitOfMeasure.ExternalReference
                }).OrderBy(u => u.UnitOfMeasureName).ToList();
                return list;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                // The stack trace and message are captured into the log before the exception is
                // rethrown to the caller.
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/GetAllUnitOfMeasure", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Unit Of Measure");
                throw ex;
            }

        }

        /// <summary>
        /// Returns null when no row has the given ID.
        /// </summary>
        public UnitOfMeasuresModel GetUnitOfMeasureByUnitOfMeasureID(int unitOfMeasureId)
        {
            UnitOfMeasuresModel unitofmeasuremodel = null;
            try
            {
                // This lookup does not filter on IsDeleted, so a soft-deleted row is still
                // returned; IsDeleted is not copied and stays at the model's default.
                unitofmeasuremodel = dataContext.UnitOfMeasures.Where(unitOfMeasure => unitOfMeasure.UnitOfMeasureID == unitOfMeasureId)
                    .Select(unitOfMeasure => new UnitOfMeasuresModel
                    {
                        UnitOfMeasureID = unitOfMeasure.UnitOfMeasureID,
                        UnitOfMeasureName = unitOfMeasure.UnitOfMeasureName,
                        IsActive = unitOfMeasure.IsActive,
                        CreatedAt = unitOfMeasure.CreatedAt,
                        CreatedUser = unitOfMeasure.CreatedUser,
                        UpdatedAt = unitOfMeasure.UpdatedAt,
                        UpdatedUser = unitOfMeasure.UpdatedUser,
                        ExternalReference = unitOfMeasure.ExternalReference
                    }).FirstOrDefault();
                return unitofmeasuremodel;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/GetUnitOfMeasureByUnitOfMeasureID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Unit Of Measure By Unit Of Measure ID");
                throw ex;
            }

        }

        /// <summary>
        /// Returns the entity's UnitOfMeasureID once AddNew returns, or 0 when entity validation
        /// fails.
        /// </summary>
        public int AddNewUnitOfMeasure(UnitOfMeasuresModel unitofmeasuremodel)
        {
            UnitOfMeasure objunitofmeasure = null;
            try
            {
                objunitofmeasure = new UnitOfMeasure();
                objunitofmeasure.UnitOfMeasureName = unitofmeasuremodel.UnitOfMeasureName;
                objunitofmeasure.IsActive = unitofmeasuremodel.IsActive;
                objunitofmeasure.CreatedUser = unitofmeasuremodel.CreatedUser;
                objunitofmeasure.UpdatedUser = unitofmeasuremodel.UpdatedUser;
                // CreatedAt is set from the server clock and IsDeleted forced false; any CreatedAt
                // or IsDeleted on the model is ignored, and UpdatedAt is not set here.
                objunitofmeasure.CreatedAt = DateTime.Now;
                objunitofmeasure.IsDeleted = false;
                objunitofmeasure.ExternalReference = unitofmeasuremodel.ExternalReference;
                this.AddNew(objunitofmeasure);
                return objunitofmeasure.UnitOfMeasureID;
            }
            catch (DbEntityValidationException eva)
            {
                // The message is a header naming the entity type and state, followed by one line
                // per failing property; for one entity with two bad properties it has three lines.
                string fullErrorMessage = string.Empty;
                foreach (var eve in eva.EntityValidationErrors)
                {
                    // The header is assigned rather than appended, so each entity starts the text
                    // afresh.
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/AddNewUnitOfMeasure", eva.StackTrace.ToString(), eva.Message.ToString(), fullErrorMessage);

                // A validation failure is swallowed after logging, and callers see 0 instead of an
                // exception.
                return 0;
            }
            catch (Exception ex)
            {
                // Other exceptions are rethrown here without being logged.
                throw ex;
            }
        }

        /// <summary>
        /// Returns true after a save, false after a logged validation failure, and throws for any
        /// other error.
        /// </summary>
        public bool UpdateUnitOfMeasure(UnitOfMeasuresModel unitofmeasuremodel)
        {
            try
            {
                // If no row matches, objunitofmeasure is null and the next assignment throws,
                // which the general catch logs and rethrows.
                UnitOfMeasure objunitofmeasure = dataContext.UnitOfMeasures.FirstOrDefault(unitobj => unitobj.UnitOfMeasureID == unitofmeasuremodel.UnitOfMeasureID);
                objunitofmeasure.UnitOfMeasureName = unitofmeasuremodel.UnitOfMeasureName;
                objunitofmeasure.IsActive = unitofmeasuremodel.IsActive;
                // CreatedUser and CreatedAt are copied from the model over the stored values, so
                // the caller must pass the originals to keep them.
                objunitofmeasure.CreatedUser = unitofmeasuremodel.CreatedUser;
                objunitofmeasure.UpdatedUser = unitofmeasuremodel.UpdatedUser;
                objunitofmeasure.CreatedAt = unitofmeasuremodel.CreatedAt;
                // Clearing IsDeleted means updating a soft-deleted row brings it back into
                // GetAllUnitOfMeasure results.
                objunitofmeasure.IsDeleted = false;
                objunitofmeasure.UpdatedAt = DateTime.Now;
                objunitofmeasure.ExternalReference = unitofmeasuremodel.ExternalReference;
                this.Update(objunitofmeasure);
                return true;
            }
            catch (DbEntityValidationException eva)
            {
                string fullErrorMessage = string.Empty;
                foreach (var eve in eva.EntityValidationErrors)
                {
                    fullErrorMessage = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (var ve in eve.ValidationErrors)
                    {
                        fullErrorMessage = fullErrorMessage + Environment.NewLine + string.Format("- Property: \"{0}\", Error: \"{1}\"", ve.PropertyName, ve.ErrorMessage);
                    }
                }

                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/UpdateUnitOfMeasure", eva.StackTrace.ToString(), eva.Message.ToString(), fullErrorMessage);
                // As in AddNewUnitOfMeasure, validation errors are logged and reported through the
                // return value rather than thrown.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/UpdateUnitOfMeasure", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Unit Of Measure");
                throw ex;
            }
        }

        /// <summary>
        /// Returns false when no row has the ID; the row is kept in the table either way.
        /// </summary>
        public bool DeleteUnitOfMeasure(int unitOfMeasureId)
        {
            try
            {
                UnitOfMeasure objunitofmeasure = this.GetBy(cp => cp.UnitOfMeasureID == unitOfMeasureId);
                if (objunitofmeasure != null)
                {
                    // Soft delete: the row is hidden from GetAllUnitOfMeasure and from the name
                    // check, and is marked inactive as well.
                    objunitofmeasure.IsDeleted = true;
                    objunitofmeasure.IsActive = false;
                    this.Update(objunitofmeasure);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/DeleteUnitOfMeasure", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Unit Of Measure");
                throw ex;
            }
        }

        /// <summary>
        /// Looks for another live row with the same name, excluding the row being edited. With row
        /// 5 named Kg and not deleted, (5, "Kg") gives false so an unchanged name can be saved,
        /// while (7, "Kg") gives true.
        /// </summary>
        public bool IsUnitOfMeasureExists(int unitOfMeasureId, string unitOfMeasureName)
        {
            try
            {
                // The name comparison is an equality in the query, so whether case matters depends
                // on how the database compares strings.
                return this.GetifAny(f => f.UnitOfMeasureID != unitOfMeasureId && f.UnitOfMeasureName == unitOfMeasureName && f.IsDeleted == false);
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/IsUnitOfMeasureExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Unit Of Measure Exists Or Not");
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the name check, this one counts soft-deleted rows too and excludes no row, so an
        /// item's own reference reports as existing.
        /// </summary>
        public bool IsExternalReferenceExists(string externalReference)
        {
            try
            {
                // All matching rows are loaded into memory and then counted; a non-empty list
                // means the reference is taken.
                var objExternalReferenceCount = dataContext.UnitOfMeasures.Where(u => u.ExternalReference == externalReference).ToList();
                if (objExternalReferenceCount.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling objErrorLog = new ErrorLogHandling();
                objErrorLog.SaveError("", "System", "UnitOfMeasureRepository/IsExternalReferenceExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is External Reference Exists Or Not");
                throw ex;
            }
        }

        #region Private Memebers
        private CacheProvider cacheProvider = new CacheProvider();
        #endregion
    }
}
