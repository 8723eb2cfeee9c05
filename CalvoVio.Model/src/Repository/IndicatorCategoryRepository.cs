/*
 * Reads and writes indicator category rows, converting between IndicatorCategory entities from the
 * data context and IndicatorCategoryModel objects. Reads project entity columns straight into
 * models inside the query. Writes copy model fields onto an entity, set timestamps and hand it to
 * the inherited AddNew or Update. Deletion only sets flags, so rows stay in the table. Failures
 * are logged through ErrorLogHandling.SaveError and rethrown, except entity validation failures
 * during add and update, which are logged and returned as 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Linq.Expressions;
using CalvoVio.Model.Repository.Interface;
using CalvoVio.Model.DTO;
using CalvoVio.DAL.Entity;
using CalvoVio.DAL;
using CalvoVio.ErrorHanddling;

namespace CalvoVio.Model.Repository
{
    /// <summary>
    /// Relies on the inherited dataContext, AddNew, Update, GetBy and GetifAny from BaseRepository,
    /// which is bound here to IndicatorCategory and CalvoVioDBContext.
    /// </summary>
    public class IndicatorCategoryRepository : BaseRepository<IndicatorCategory, CalvoVioDBContext>, IIndicatorCategoryRepository
    {
       
        public IndicatorCategoryModel GetIndicatorCategoryByIndicatorCategoryID(int indicatorcategoryId)
        {
            // Stays null when no row has the given ID, because FirstOrDefault then yields the
            // default.
            var indicatorcategory = default(IndicatorCategoryModel);
            try
            {
                // No IsDeleted filter is applied here, so a soft-deleted category is still
                // returned by its ID. The Select runs as part of the query, so only the mapped
                // columns are read.
                indicatorcategory =dataContext.IndicatorCategories.Where(indicatorcategorie => indicatorcategorie.IndicatorCategoryID == indicatorcategoryId)
                                                                   .Select(indicatorcategorie => new IndicatorCategoryModel
                                                 {
                                                       IndicatorCategoryID=indicatorcategorie.IndicatorCategoryID,
                                                       CategoryName=indicatorcategorie.CategoryName,
                                                       Description=indicatorcategorie.Description,
                                                       IsActive=indicatorcategorie.IsActive,
                                                       CreatedUser=indicatorcategorie.CreatedUser,
                                                       UpdatedUser=indicatorcategorie.UpdatedUser,
                                                       CreatedAt=indicatorcategorie.CreatedAt,
                                                       UpdatedAt=indicatorcategorie.UpdatedAt,
                                                       IsDeleted=indicatorcategorie.IsDeleted
                                                }).FirstOrDefault();
           }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();
                // The first two arguments are fixed as an empty string and "System", and the third
                // names the failing method for the log entry.
                errorObj.SaveError("", "System", "IndicatorCategoryRepository/GetIndicatorCategoryByIndicatorCategoryID", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get Indicator Category By Indicator Category ID");
                throw ex;
            }
            return indicatorcategory;
        }
        /// <summary>
        /// Returns an empty list rather than null when no undeleted rows exist, because ToList
        /// always builds a list.
        /// </summary>
        public IList<IndicatorCategoryModel> GetAllIndicatorCategory()
        {
            var getAllIndicatorCategory = default(List<IndicatorCategoryModel>);
            try
            {
              // Hides soft-deleted rows and sorts the projected models by CategoryName in
              // ascending order.
              getAllIndicatorCategory = dataContext.IndicatorCategories.Where(indicatorcategorie=>indicatorcategorie.IsDeleted == false)
                                                                        .Select(indicatorcategorie => new IndicatorCategoryModel
                                                 {
                                                     IndicatorCategoryID=indicatorcategorie.IndicatorCategoryID,
                                                     CategoryName=indicatorcategorie.CategoryName,
                                                     Description=indicatorcategorie.Description,
                                                     IsActive=indicatorcategorie.IsActive,
                                                     CreatedUser=indicatorcategorie.CreatedUser,
                                                     UpdatedUser=indicatorcategorie.UpdatedUser,
                                                     CreatedAt=indicatorcategorie.CreatedAt,
                                                     UpdatedAt=indicatorcategorie.UpdatedAt,
                                                     IsDeleted=indicatorcategorie.IsDeleted
                                                }).OrderBy(qc => qc.CategoryName).ToList();
           }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "IndicatorCategoryRepository/GetAllIndicatorCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Get All Indicator Category");
                throw ex;
            }
            return getAllIndicatorCategory;
        }
        /// <summary>
        /// Returns the entity's IndicatorCategoryID as it stands after AddNew. It returns 0 when
        /// entity validation fails; any other exception is rethrown without being logged here.
        /// </summary>
        public int AddIndicatorCategory(IndicatorCategoryModel indicatorcategoryModel)
        {
            try
            {
                var indicatorcategoryEntity = new IndicatorCategory();
                
                // The model's ID is copied as given, so any value produced for the key comes from
                // AddNew or the store, not from this method.
                indicatorcategoryEntity.IndicatorCategoryID = indicatorcategoryModel.IndicatorCategoryID;
                indicatorcategoryEntity.CategoryName = indicatorcategoryModel.CategoryName;
                indicatorcategoryEntity.Description = indicatorcategoryModel.Description;
                indicatorcategoryEntity.IsActive = indicatorcategoryModel.IsActive;
                indicatorcategoryEntity.CreatedUser = indicatorcategoryModel.CreatedUser;
                indicatorcategoryEntity.UpdatedUser = indicatorcategoryModel.UpdatedUser;
                // CreatedAt uses local server time. UpdatedAt is not set on insert, and IsDeleted
                // always starts false whatever the model says.
                indicatorcategoryEntity.CreatedAt = DateTime.Now;
                indicatorcategoryEntity.IsDeleted = false;
                AddNew(indicatorcategoryEntity);
                return indicatorcategoryEntity.IndicatorCategoryID;
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string message = string.Empty;
                // Builds the log text as a header naming the entity type and its state, followed
                // by one "- Property: ..., Error: ..." line per failed property.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    // Assigning with = rather than += replaces the text on each outer pass, so the
                    // message keeps the header and errors of the last entity in the collection.
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name,
                        validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine;
                        message += string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                 validationError.PropertyName,
                                 validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "IndicatorCategoryRepository/AddIndicatorCategory", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);
                // Validation failures do not propagate. A caller sees 0 instead of an ID and must
                // check for it.
                return 0;
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Returns true when the row was found and passed to Update. It returns false when no row
        /// has the model's ID or when validation fails.
        /// </summary>
        public bool UpdateIndicatorCategory(IndicatorCategoryModel indicatorcategoryModel)
        {
            try
            {
                // Loads the tracked entity so that only the assigned columns change. CreatedUser
                // and CreatedAt keep their stored values.
                IndicatorCategory indicatorcategoryEntity = dataContext.IndicatorCategories.FirstOrDefault(icobj=>icobj.IndicatorCategoryID == indicatorcategoryModel.IndicatorCategoryID);
                if (indicatorcategoryEntity != null)
                {
                    indicatorcategoryEntity.IndicatorCategoryID = indicatorcategoryModel.IndicatorCategoryID;
                    indicatorcategoryEntity.CategoryName = indicatorcategoryModel.CategoryName;
                    indicatorcategoryEntity.Description = indicatorcategoryModel.Description;
                    indicatorcategoryEntity.IsActive = indicatorcategoryModel.IsActive;
                   indicatorcategoryEntity.UpdatedUser = indicatorcategoryModel.UpdatedUser;
                    // Stamps the update time with local server time. Forcing IsDeleted to false
                    // means that updating a soft-deleted category also restores it.
                    indicatorcategoryEntity.UpdatedAt = DateTime.Now;
                    indicatorcategoryEntity.IsDeleted = false;
                    Update(indicatorcategoryEntity);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException dbEx)
            {
                string message = string.Empty;
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    message = string.Format("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name,
                        validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                    {
                        message += Environment.NewLine;
                        message += string.Format("- Property: \"{0}\", Error: \"{1}\"",
                                 validationError.PropertyName,
                                 validationError.ErrorMessage);
                    }
                }
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "IndicatorCategoryRepository/UpdateIndicatorCategory", dbEx.StackTrace.ToString(), dbEx.Message.ToString(), message);
                // As in the add path, validation errors are logged and reported only through the
                // false result.
                return false;
            }

            catch (Exception ex)
            {


                throw ex;

            }
        }
        /// <summary>
        /// Performs a soft delete by setting IsDeleted and clearing IsActive. It returns false when
        /// no row matches the ID.
        /// </summary>
        public bool DeleteIndicatorCategory(int indicatorcategoryId)
        {
            try
            {
                // The entity from GetBy is the one that gets modified and passed to Update.
                IndicatorCategory indicatorcategory = GetBy(ic => ic.IndicatorCategoryID == indicatorcategoryId);

                if (indicatorcategory != null)
                {
                    // A second lookup by the same ID. It only decides between returning true and
                    // false, and its result is never changed.
                    IndicatorCategory indicatorcategory1 = dataContext.IndicatorCategories.Where(ic => ic.IndicatorCategoryID == indicatorcategory.IndicatorCategoryID).FirstOrDefault();
                    if (indicatorcategory1 != null)
                    {
                        // Clearing IsActive together with IsDeleted keeps a deleted row from
                        // counting as active. UpdateIsDeletedIndicatorCategory does not clear
                        // IsActive.
                        indicatorcategory.IsDeleted = true;
                        indicatorcategory.IsActive = false;
                        Update(indicatorcategory);
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "IndicatorCategoryRepository/DeleteIndicatorCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Delete Indicator Category");
                throw ex;
            }
        }
        /// <summary>
        /// Used as a duplicate-name check. It is true when some row other than the given ID already
        /// has this exact CategoryName. Passing the category's own ID during an edit keeps it from
        /// matching itself.
        /// </summary>
        public bool IsIndicatorCategoryExists(int indicatorcategoryId, string categoryName)
        {
            try
            {
                // The predicate has no IsDeleted condition, so soft-deleted rows with the same
                // name also count as existing.
                return GetifAny(ic => ic.IndicatorCategoryID != indicatorcategoryId && ic.CategoryName == categoryName);
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "IndicatorCategoryRepository/IsIndicatorCategoryExists", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Is Indicator Category Exists");
                throw ex;
            }

        }
        /// <summary>
        /// Sets only IsDeleted and leaves IsActive and UpdatedAt untouched. It returns false when
        /// no row has the ID.
        /// </summary>
        public bool UpdateIsDeletedIndicatorCategory(int indicatorcategoryId)
        {
            try
            {
                IndicatorCategory indicatorcategoryEntity = dataContext.IndicatorCategories.FirstOrDefault(l => l.IndicatorCategoryID == indicatorcategoryId);
                if (indicatorcategoryEntity != null)
                {
                    // The entity is loaded from dataContext and then passed to Update. As with
                    // other writes, whether this is saved at once depends on the inherited Update.
                    indicatorcategoryEntity.IsDeleted = true;
                    Update(indicatorcategoryEntity);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorLogHandling errorObj = new ErrorLogHandling();
                errorObj.SaveError("", "System", "IndicatorCategoryRepository/UpdateIsDeletedIndicatorCategory", ex.StackTrace.ToString(), ex.Message.ToString(), "Error generating at Update Is Deleted Indicator Category");
                throw ex;
            }

        }
    }
}
