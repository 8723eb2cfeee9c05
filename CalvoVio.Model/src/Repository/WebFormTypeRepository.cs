/*
 * Reads, inserts, updates and soft-deletes web form type rows, turning entities into
 * WebFormTypeModel objects for callers and back again on writes. Queries go straight through
 * dataContext, while writes go through the inherited AddNew and Update. A row is never physically
 * removed: IsDeleted marks it gone, and both list reads filter on that flag. On errors, every
 * method logs through ErrorLogHandling, but read, delete and existence methods rethrow, while
 * insert and update swallow the failure and return 0 or false.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using CalvoVio.DAL;
using CalvoVio.DAL.Entity;
using CalvoVio.ErrorHanddling;
using CalvoVio.Model.DTO;
using CalvoVio.Model.Repository.Interface;
using System.Collections.Generic;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Handles all database operations for WebFormType
    /// </summary>
    public class WebFormTypeRepository : BaseRepository<WebFormType, CalvoVioDBContext>, IWebFormTypeRepository
    {
        #region Select

        /// <summary>
        /// To get all webFormTypes
        /// </summary>
        /// <returns>returns List of WebFormTypeModel</returns>
        public IList<WebFormTypeModel> GetAllWebFormTypes()
        {
            // This empty list is replaced by the query result below, so callers get either the
            // ordered rows or the rethrown exception, never this placeholder.
            List<WebFormTypeModel> webFormTypeModelList = new List<WebFormTypeModel>();
            try
            {
                // The projection runs inside the query, so only the listed columns are read and
                // callers receive detached DTOs rather than tracked entities.
                var query = dataContext.WebFormTypes
                    .Where(webFormType => webFormType.IsDeleted == false)
                    .Select(webFormType => new WebFormTypeModel()
                    {
                        WebFormTypeID = webFormType.WebFormTypeID,
                        Name = webFormType.Name,
                        IsActive = webFormType.IsActive,
                        IsDeleted = webFormType.IsDeleted,
                        CreatedAt = webFormType.CreatedAt,
                        CreatedUser = webFormType.CreatedUser,
                        UpdatedAt = webFormType.UpdatedAt,
                        UpdatedUser = webFormType.UpdatedUser
                    });

                // Ordering by Name happens on the projected model and ToList runs the query, so a
                // result such as "Survey", "Intake" comes back as "Intake", "Survey".
                webFormTypeModelList = query.OrderBy(b => b.Name).ToList();

                return webFormTypeModelList;
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown, so callers of this read see the failure
                // rather than an empty list.
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/GetAllWebFormTypes", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllWebFormTypes.");
                throw ex;
            }
        }

        /// <summary>
        /// To get all Active webFormTypes
        /// </summary>
        /// <returns>returns List of WebFormTypeModel</returns>
        public IList<WebFormTypeModel> GetAllActiveWebFormTypes()
        {
            List<WebFormTypeModel> webFormTypeModelList = new List<WebFormTypeModel>();
            try
            {
                // Unlike GetAllWebFormTypes, inactive rows are dropped too, so a row that is not
                // deleted but has IsActive false appears in the full list and not here.
                var query = dataContext.WebFormTypes
                    .Where(webFormType => webFormType.IsDeleted == false && webFormType.IsActive == true)
                     .Select(webFormType => new WebFormTypeModel()
                     {
                         WebFormTypeID = webFormType.WebFormTypeID,
                         Name = webFormType.Name,
                         IsActive = webFormType.IsActive,
                         IsDeleted = webFormType.IsDeleted,
                         CreatedAt = webFormType.CreatedAt,
                         CreatedUser = webFormType.CreatedUser,
                         UpdatedAt = webFormType.UpdatedAt,
                         UpdatedUser = webFormType.UpdatedUser
                     });

                // Sorting and materialising work the same as in GetAllWebFormTypes.
                webFormTypeModelList = query.OrderBy(b => b.Name).ToList();

                return webFormTypeModelList;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/GetAllActiveWebFormTypes", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetAllActiveWebFormTypes.");
                throw ex;
            }
        }

        /// <summary>
        /// To get all WebFormType based on our paramter like webFormTypeId
        /// </summary>
        /// <param name="webFormTypeId">webFormTypeId </param>
        /// <returns>WebFormTypeModel</returns>
        public WebFormTypeModel GetWebFormTypeByWebFormTypeID(int webFormTypeId)
        {
            try
            {
                // There is no IsDeleted filter here, so a soft-deleted row is still returned by
                // its ID, with IsDeleted true on the model.
                var query = dataContext.WebFormTypes
                .Where(webFormType => webFormType.WebFormTypeID == webFormTypeId)
                    .Select(webFormType => new WebFormTypeModel()
                    {
                        WebFormTypeID = webFormType.WebFormTypeID,
                        Name = webFormType.Name,
                        IsActive = webFormType.IsActive,
                        IsDeleted = webFormType.IsDeleted,
                        CreatedAt = webFormType.CreatedAt,
                        CreatedUser = webFormType.CreatedUser,
                        UpdatedAt = webFormType.UpdatedAt,
                        UpdatedUser = webFormType.UpdatedUser
                    });
                // FirstOrDefault yields null when no row has this ID, so callers must check for
                // null before using the result.
                WebFormTypeModel webFormTypeModelObject = query.FirstOrDefault();
                return webFormTypeModelObject;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/GetWebFormTypeByWebFormTypeID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at GetWebFormTypeByWebFormTypeID.");
                throw ex;
            }
        }

        #endregion

        #region Insert

        /// <summary>
        /// To insert a new webFormType
        /// </summary>
        /// <param name="webFormTypeModel">To insert a new WebFormTypeModel</param>
        /// <returns>returns the new WebFormTypeID, 0 on failure</returns>
        public int AddNewWebFormType(WebFormTypeModel webFormTypeModel)
        {
            try
            {
                // Only Name, IsActive and CreatedUser come from the model; CreatedAt is stamped
                // from the local server clock, IsDeleted is forced false, and any ID or Updated
                // fields on the model are ignored.
                WebFormType webFormTypeObject = new WebFormType();
                webFormTypeObject.Name = webFormTypeModel.Name;
                webFormTypeObject.IsActive = webFormTypeModel.IsActive;
                webFormTypeObject.CreatedUser = webFormTypeModel.CreatedUser;
                webFormTypeObject.CreatedAt = DateTime.Now;
                webFormTypeObject.IsDeleted = false;
                this.AddNew(webFormTypeObject);
                // The ID is read from the entity after AddNew, so it carries whatever key value
                // AddNew leaves there; a 0 from the catch blocks below is how callers tell failure
                // apart.
                return webFormTypeObject.WebFormTypeID;
            }
            catch (DbEntityValidationException ex)
            {
                // Validation errors are turned into a readable text naming the entity type, its
                // state and each failing property with its message, and this text is stored as the
                // log detail in place of the generic message.
                string DbEntityValidationException = string.Empty;
                foreach (DbEntityValidationResult entityErr in ex.EntityValidationErrors)
                {
                    DbEntityValidationException = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityErr.Entry.Entity.GetType().Name, entityErr.Entry.State);
                    foreach (DbValidationError error in entityErr.ValidationErrors)
                    {
                        DbEntityValidationException += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/AddNewWebFormType", ex.StackTrace.ToString(), ex.Message.ToString(), DbEntityValidationException);
                // Insert failures are logged and reported as 0 instead of thrown, so callers must
                // check the returned ID.
                return 0;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/AddNewWebFormType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at AddNewWebFormType.");
                return 0;
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// To update a webFormType
        /// </summary>
        /// <param name="webFormTypeModel">To update a new WebFormTypeModel</param>
        /// <returns>returns boolean</returns>
        public bool UpdateWebFormType(WebFormTypeModel webFormTypeModel)
        {
            try
            {
                // The entity is loaded from the context so that only the fields set below change,
                // and CreatedAt and CreatedUser keep their stored values.
                WebFormType webFormTypeObject = dataContext.WebFormTypes.FirstOrDefault(wftobj => wftobj.WebFormTypeID == webFormTypeModel.WebFormTypeID);
                webFormTypeObject.WebFormTypeID = webFormTypeModel.WebFormTypeID;
                webFormTypeObject.Name = webFormTypeModel.Name;
                webFormTypeObject.IsActive = webFormTypeModel.IsActive;
                webFormTypeObject.UpdatedUser = webFormTypeModel.UpdatedUser;
                webFormTypeObject.UpdatedAt = DateTime.Now;
                // Forcing IsDeleted to false means that updating a soft-deleted row through this
                // method also brings it back.
                webFormTypeObject.IsDeleted = false;
                this.Update(webFormTypeObject);
                return true;
            }
            catch (DbEntityValidationException ex)
            {
                // This builds the same validation text as in AddNewWebFormType, but the log entry
                // is filed under UpdateWebFormType.
                string DbEntityValidationException = string.Empty;
                foreach (DbEntityValidationResult entityErr in ex.EntityValidationErrors)
                {
                    DbEntityValidationException = String.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:", entityErr.Entry.Entity.GetType().Name, entityErr.Entry.State);
                    foreach (DbValidationError error in entityErr.ValidationErrors)
                    {
                        DbEntityValidationException += Environment.NewLine + String.Format("- Property: \"{0}\", Error: \"{1}\"", error.PropertyName, error.ErrorMessage);
                    }
                }

                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/UpdateWebFormType", ex.StackTrace.ToString(), ex.Message.ToString(), DbEntityValidationException);
                // Like insert, update failures are logged and turned into a false return rather
                // than thrown.
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/UpdateWebFormType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateWebFormType.");
                return false;
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// To Delete WebFormType based on our paramter like webFormTypeId
        /// </summary>
        /// <param name="webFormTypeId">webFormTypeId </param>
        /// <returns>returns TRUE/FALSE</returns>
        public bool DeleteWebFormType(int webFormTypeId)
        {
            try
            {
                // The row is looked up through the inherited GetBy first, and only the entity it
                // returns is changed and passed to Update.
                WebFormType webFormTypedata = this.GetBy(cp => cp.WebFormTypeID == webFormTypeId);
                if (webFormTypedata != null)
                {

                    var query = dataContext.WebFormTypes.Where(cp => cp.WebFormTypeID == webFormTypedata.WebFormTypeID).FirstOrDefault();
                    if (query != null)
                    {
                        // Setting both flags removes the row from GetAllWebFormTypes and
                        // GetAllActiveWebFormTypes, while GetWebFormTypeByWebFormTypeID can still
                        // fetch it.
                        webFormTypedata.IsDeleted = true;
                        webFormTypedata.IsActive = false;
                        this.Update(webFormTypedata);
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/DeleteWebFormType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at DeleteWebFormType");
                // Unlike insert and update, a delete failure is logged and then rethrown to the
                // caller.
                throw ex;
            }
        }

        /// <summary>
        /// Check duplication
        /// </summary>
        /// <param name="webFormTypeId">webFormTypeId</param>
        /// <param name="webFormTypeName">webFormTypeName</param>
        /// <returns>return true/false</returns>
        public bool IsWebFormTypeExists(int webFormTypeId, string webFormTypeName)
        {
            try
            {
                // Excluding the row's own ID lets an update keep its current name. Example: with
                // rows {1, "Intake"} and {2, "Survey"}, (1, "Intake") returns false and (2,
                // "Intake") returns true. Soft-deleted rows are skipped, so a deleted row's name
                // can be reused.
                bool IsWebFormTypeNameExist = GetifAny(f => f.WebFormTypeID != webFormTypeId && f.Name == webFormTypeName && f.IsDeleted == false);
                return IsWebFormTypeNameExist;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/IsWebFormTypeExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at IsWebFormTypeExists");
                // The error is logged and rethrown, so a failed check does not quietly count as
                // "no duplicate".
                throw ex;
            }
        }

        /// <summary>
        /// To update UpdateIsDeletedWebFormType 
        /// </summary>
        /// <param name="webFormTypeId">To update IsDelete using webFormTypeId</param>
        /// <returns>return true/false</returns>
        public bool UpdateIsDeletedWebFormType(int webFormTypeId)
        {
            try
            {
                // This variant loads through dataContext directly and reports false when no row
                // has the ID.
                WebFormType lob = dataContext.WebFormTypes.FirstOrDefault(l => l.WebFormTypeID == webFormTypeId);
                if (lob != null)
                {
                    // Only IsDeleted is set here and IsActive keeps its stored value, unlike
                    // DeleteWebFormType, which clears both flags.
                    lob.IsDeleted = true;
                    Update(lob);
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorloghandling = new ErrorLogHandling();
                errorloghandling.SaveError("", "System", "WebFormTypeRepository/UpdateIsDeletedWebFormType", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at UpdateIsDeletedWebFormType");
                // As with the other non-write methods, the failure is logged and then rethrown.
                throw ex;
            }
        }

        #endregion
    }
}
